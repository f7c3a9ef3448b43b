/*
 * Turns each input line into an action on the live objects and returns the text to print, which is
 * empty when there is nothing to report. Execute splits the line on spaces and dispatches on the
 * first word. Call, click and type act at once and then run Stage.Settle, so what they started has
 * taken its frames before the next line. Wait advances the host's clock, show renders the active
 * scene as text, and quit stops the host and sets Quitting, which ends the read loop in Program.
 * Lookups walk Host.Roots through TopmostFirst, so the most recently shown dialog is searched
 * before what lies beneath it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Helpers;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The commands the player reads, one a line: call, click, type, wait, show and quit.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Texts longer than this many characters are cut in ShowObject to their last 160
        /// characters, after a leading "...".
        /// </summary>
        private const int MaxTextLength = 160;

        /// <summary>
        /// Set only by quit. Program's loop tests it before reading another line, and skips its own
        /// Host.Quit once it is true.
        /// </summary>
        public static bool Quitting { get; private set; }

        public static string Execute(string line)
        {
            // Runs of spaces count as one separator, so "click  Menu" and "click Menu" split
            // alike. A blank or all-space line gives no words and prints nothing.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return string.Empty;
            }
            switch (words[0])
            {
                case "call":
                    // With no target a usage line comes back and nothing settles. Every word after
                    // the target is passed on as an argument.
                    return words.Length < 2 ? "usage: call <Component>.<Method> [args]" : Settled(Call(words[1], words.Skip(2).ToArray()));
                case "click":
                    int number = 1;
                    // The count is parsed before the usage test, which still holds up because a
                    // third word implies a second. Without a third word the first match is
                    // pressed.
                    if (words.Length > 2 && !int.TryParse(words[2], out number))
                    {
                        return BadArgument(words[2], typeof(int));
                    }
                    return words.Length < 2 ? "usage: click <name> [n]" : Settled(Click(words[1], number));
                case "type":
                    // The text is cut from the raw line after the first occurrence of the name
                    // rather than joined from words, so inner runs of spaces survive: "type Name
                    // a  b" types "a  b".
                    return words.Length < 2 ? "usage: type <name> <text>" : Settled(Type(words[1], line.Substring(line.IndexOf(words[1], StringComparison.Ordinal) + words[1].Length).Trim()));
                case "wait":
                    // Without an argument, time moves by one frame, 1/30 s. The invariant culture
                    // makes "0.5" parse the same under any system locale. Unlike the other
                    // actions, wait does not call Settle.
                    float seconds = Stage.Frame;
                    if (words.Length > 1 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        return BadArgument(words[1], typeof(float));
                    }
                    Host.Advance(seconds);
                    return string.Empty;
                case "show":
                    return Show();
                case "quit":
                    Host.Quit();
                    // Set after Host.Quit, so the next loop test in Program stops reading.
                    Quitting = true;
                    return string.Empty;
                default:
                    return "unknown command: " + words[0] + " (call, click, type, wait, show, quit)";
            }
        }

        /// <summary>
        /// The argument has already run by the time this is entered, so Settle's three frames
        /// follow the action. A scene load it requested is built and started, and a dialog opened
        /// by that start begins too.
        /// </summary>
        private static string Settled(string output)
        {
            Stage.Settle();
            return output;
        }

        /// <summary>
        /// What a scene button's On Click entry does: the public method on the live component, its
        /// arguments read as the parameters' types; parameters not given are their defaults or null.
        /// </summary>
        public static string Call(string target, string[] args)
        {
            // Splits at the last dot, so "SceneDialogs.ShowMenuDialog" gives type SceneDialogs and
            // method ShowMenuDialog. With no dot, dot is -1 and both halves are the whole target.
            int dot = target.LastIndexOf('.');
            string typeName = dot > 0 ? target.Substring(0, dot) : target;
            string methodName = target.Substring(dot + 1);
            // Matches on the short type name only and takes the first live component in
            // topmost-first order. When several objects carry the same type, the newest dialog
            // wins.
            MonoBehaviour component = TopmostFirst(root => root.GetComponentsInChildren<MonoBehaviour>())
                .FirstOrDefault(tmpComponent => tmpComponent.GetType().Name == typeName);
            if (component == null)
            {
                return "no live component " + typeName;
            }
            // Among public instance overloads with at least as many parameters as there are
            // arguments, the one with the fewest parameters wins. With one argument, M(int) is
            // chosen over M(int, string).
            MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(tmpMethod => tmpMethod.Name == methodName && tmpMethod.GetParameters().Length >= args.Length)
                .OrderBy(tmpMethod => tmpMethod.GetParameters().Length)
                .FirstOrDefault();
            if (method == null)
            {
                return "no method " + methodName + " on " + typeName + " taking " + args.Length + " arguments";
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                try
                {
                    // Given arguments are converted to the parameter's type. The rest take their
                    // declared default, or null when there is none.
                    values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType)
                        : parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
                {
                    // A failed conversion stops before anything is invoked and reports the
                    // argument together with the parameter's type.
                    return BadArgument(args[i], parameters[i].ParameterType);
                }
            }
            try
            {
                object result = method.Invoke(component, values);
                // A non-void result is printed in its string form, so a null result prints
                // "returned " with nothing after it.
                return method.ReturnType == typeof(void) ? string.Empty : "returned " + result;
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps any exception thrown by the called method. The inner exception is
                // logged with its stack, and only its message is returned.
                Debug.LogException(e.InnerException);
                return "failed: " + e.InnerException.Message;
            }
        }

        private static string BadArgument(string arg, Type type)
        {
            return "bad argument " + arg + " for " + type.Name;
        }

        private static object Convert(string arg, Type type)
        {
            if (type.IsEnum)
            {
                // Enum names match ignoring case, so "pc" and "Pc" parse alike. A numeric string
                // is accepted as the underlying value.
                return Enum.Parse(type, arg, true);
            }
            // The invariant culture keeps the decimal separator a dot whatever the machine's
            // locale, so "0.5" converts to 0.5f.
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Presses the n-th active button, topmost dialog first, whose object has that name; the name
        /// may be prefixed with ancestors' names, "a/b": pointer down, pointer up, then the click.
        /// </summary>
        public static string Click(string path, int number)
        {
            // The number counts matches from 1. Skip with zero or a negative count skips nothing,
            // so "click Menu 0" presses the same button as "click Menu 1".
            Button button = Find<Button>(path).Skip(number - 1).FirstOrDefault();
            if (button == null)
            {
                // The count is echoed only when it is above 1, so the message names exactly what
                // was asked for.
                return "no active button " + path + (number > 1 ? " " + number : string.Empty);
            }
            // A button that is found but disabled is reported, not pressed, and none of its
            // handlers run.
            if (!button.interactable)
            {
                return path + " is not interactable";
            }
            try
            {
                // One event object is passed to every handler, in the order a real press delivers
                // them: down, up, click. Only handlers on the button's own object are called, not
                // those on its parents.
                PointerEventData eventData = new PointerEventData();
                foreach (IPointerDownHandler handler in button.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(eventData);
                }
                foreach (IPointerUpHandler handler in button.GetComponents<IPointerUpHandler>())
                {
                    handler.OnPointerUp(eventData);
                }
                foreach (IPointerClickHandler handler in button.GetComponents<IPointerClickHandler>())
                {
                    handler.OnPointerClick(eventData);
                }
                // Listeners added to onClick, such as those Stage's SceneButton registers, are
                // invoked directly after the pointer handlers.
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                // An exception from any handler or listener stops the rest of the press, and is
                // logged and reported.
                Debug.LogException(e);
                return "failed: " + e.Message;
            }
            return string.Empty;
        }

        public static string Type(string path, string text)
        {
            // Only the first matching field is used, and the text is assigned whole rather than
            // typed character by character.
            InputField inputField = Find<InputField>(path).FirstOrDefault();
            if (inputField == null)
            {
                return "no active input field " + path;
            }
            inputField.text = text;
            return string.Empty;
        }

        private static IEnumerable<T> Find<T>(string path) where T : Component
        {
            // A path "a/b" becomes ["a", "b"], which Matches reads from the end.
            string[] names = path.Split('/');
            return TopmostFirst(root => root.GetComponentsInChildren<T>()).Where(component => Matches(component.transform, names));
        }

        /// <summary>
        /// The object has the last name, and its ancestors the others, nearest last.
        /// </summary>
        private static bool Matches(Transform transform, string[] names)
        {
            if (transform.name != names[names.Length - 1])
            {
                return false;
            }
            // Walks up from the parent and consumes names from the second-to-last backwards each
            // time an ancestor matches; ancestors that don't match are skipped. So "Panel/Menu"
            // matches Root/Panel/Slider/Menu, and a one-name path leaves i at -1 and matches on
            // the object's name alone.
            int i = names.Length - 2;
            for (Transform ancestor = transform.parent; ancestor != null && i >= 0; ancestor = ancestor.parent)
            {
                if (ancestor.name == names[i])
                {
                    i--;
                }
            }
            // True only when every ancestor name was found, in order.
            return i < 0;
        }

        /// <summary>
        /// Components of the live objects, the last shown dialog first: the children of each root in
        /// reverse order, each child's own tree in order.
        /// </summary>
        private static IEnumerable<T> TopmostFirst<T>(Func<GameObject, T[]> components)
        {
            // Roots not active in the hierarchy are passed over entirely.
            foreach (GameObject root in Host.Roots.Where(root => root.activeInHierarchy))
            {
                // Children are taken from last to first because later siblings draw on top, so a
                // dialog appended last is searched before the scene under it. The callback decides
                // what each subtree yields, and the root's own components come after all of its
                // children.
                for (int i = root.transform.childCount - 1; i >= 0; i--)
                {
                    foreach (T component in components(root.transform.GetChild(i).gameObject))
                    {
                        yield return component;
                    }
                }
                foreach (T component in root.GetComponents<T>())
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// What the screen shows: the open dialogs, the texts, pictures, input fields and buttons of
        /// the active objects, and the player's state.
        /// </summary>
        public static string Show()
        {
            StringBuilder output = new StringBuilder();
            // The scene's root carries the active scene's name, as BuildScene names it. With no
            // such active root there is nothing to show.
            GameObject scene = Host.Roots.FirstOrDefault(root => root.activeInHierarchy && root.name == SceneManager.GetActiveScene().name);
            if (scene == null)
            {
                return "no scene";
            }
            output.AppendLine("scene " + scene.name);
            // Only direct children of the root that hold a Dialog component count as open dialogs.
            output.AppendLine("dialogs: " + string.Join(", ", scene.transform.Cast<Transform>()
                .Where(child => child.gameObject.activeInHierarchy && child.GetComponent<Dialog>() != null)
                .Select(child => child.name)));
            // Each active child of the root is printed as a section, in sibling order, open
            // dialogs included.
            foreach (Transform section in scene.transform)
            {
                if (section.gameObject.activeInHierarchy)
                {
                    output.AppendLine("[" + section.name + "]");
                    ShowObject(section, string.Empty, output);
                }
            }
            // Health, food and energy are scaled by 0.001 for display and printed with up to three
            // decimals, so a stored 75500 shows as 75.5.
            output.Append(string.Format(CultureInfo.InvariantCulture, "player: cash {0}$, bank {1}$, health {2:0.###}/{3:0.###}, food {4:0.###}/{5:0.###}, energy {6:0.###}/{7:0.###}, exp {8}, level {9}",
                PlayerStateContainer.GetCashMoney(), PlayerStateContainer.GetBankMoney(),
                PlayerStateContainer.GetHealth() * 0.001m, PlayerStateContainer.GetMaxHealth() * 0.001m,
                PlayerStateContainer.GetFood() * 0.001m, PlayerStateContainer.GetMaxFood() * 0.001m,
                PlayerStateContainer.GetEnergy() * 0.001m, PlayerStateContainer.GetMaxEnergy() * 0.001m,
                PlayerStateContainer.GetExp(), LevelsContainer.GetCurrentLevel().Number));
            return output.ToString();
        }

        private static void ShowObject(Transform transform, string path, StringBuilder output)
        {
            // Paths are relative to the section, and the section itself prints as ".".
            string name = path.Length > 0 ? path : ".";
            Text text = transform.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
            {
                // A long text shows its end, as a screen scrolled to the last line does.
                string shown = text.text.Length > MaxTextLength ? "..." + text.text.Substring(text.text.Length - MaxTextLength) : text.text;
                // Line breaks become " / " so that each element stays on one output line.
                output.AppendLine("  " + name + ": " + shown.Replace("\n", " / "));
            }
            Image image = transform.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                // An image prints only when it has a sprite, shown as the sprite's name in
                // brackets.
                output.AppendLine("  " + name + ": [" + image.sprite.name + "]");
            }
            InputField inputField = transform.GetComponent<InputField>();
            if (inputField != null)
            {
                // An input field always prints, with its text in angle brackets, so an empty field
                // still appears as <>.
                output.AppendLine("  " + name + ": <" + inputField.text + ">");
            }
            Button button = transform.GetComponent<Button>();
            if (button != null)
            {
                // Disabled buttons are marked off, matching the check Click makes before pressing.
                output.AppendLine("  " + name + " (button" + (button.interactable ? ")" : ", off)"));
            }
            foreach (Transform child in transform)
            {
                // activeSelf is enough here because the walk only descends through objects that
                // are already active.
                if (child.gameObject.activeSelf)
                {
                    ShowObject(child, path.Length > 0 ? path + "/" + child.name : child.name, output);
                }
            }
        }
    }
}
