// Stand-in for the Unity engine (Time, Screen, Application, SystemLanguage, Debug), written for
// this project; not Unity's code.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size in writable fields, unlike Unity, where Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Ukrainian,
        Belarusian,
        French,
        Portuguese,
        German,
        Spanish,
        Unknown
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        private static SystemLanguage? _systemLanguage;

        // Set by the host; the folder is created when read.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                if (_systemLanguage == null)
                {
                    // Only five cultures map to their own language and any other gives English,
                    // where Unity reports the device's language, such as German.
                    switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                    {
                        case "ru": _systemLanguage = SystemLanguage.Russian; break;
                        case "uk": _systemLanguage = SystemLanguage.Ukrainian; break;
                        case "be": _systemLanguage = SystemLanguage.Belarusian; break;
                        case "fr": _systemLanguage = SystemLanguage.French; break;
                        case "pt": _systemLanguage = SystemLanguage.Portuguese; break;
                        default: _systemLanguage = SystemLanguage.English; break;
                    }
                }
                return _systemLanguage.Value;
            }
            set { _systemLanguage = value; }
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("[Application] OpenURL " + url);
        }
    }

    public static class Debug
    {
        // Stand-in only: where log lines go (default: standard error).
        public static Action<string> Sink = line => Console.Error.WriteLine(line);

        // Stand-in only: how many LogError / LogException calls there were (not reset by Host.Quit).
        public static int ErrorCount;

        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            ErrorCount++;
            Write("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            ErrorCount++;
            Write("Exception: " + exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(string line)
        {
            Sink?.Invoke(line);
        }
    }
}
