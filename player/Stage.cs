/*
 * Builds every object the game's scripts expect to find, and wires their serialized fields through
 * Builder before any of them wakes. Start fixes the data folder and registers BuildScene as the
 * host's scene builder. It then creates the objects that outlive scenes while inactive, activates
 * them together, loads Room1 and lets three frames pass. On each scene load, BuildScene builds an
 * inactive root with the scene's scripts, buttons and views, points SceneDialogs' fields at
 * templates that Prefab makes under a separate inactive holder, and activates the root last.
 */
using System;
using System.IO;
using System.Linq;
using Dialogs;
using Helpers;
using Model;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using SimpleSQL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// The host's part of a Unity build: the objects kept across scenes, and each scene's objects
    /// built as its scene file would, with the prefabs its scripts instantiate.
    /// </summary>
    public static class Stage
    {
        /// <summary>
        /// The scene Start loads first. Program also prints it when it starts.
        /// </summary>
        public const string FirstScene = "Room1";

        /// <summary>
        /// One step of simulated time, about 33 ms. Settle steps by it, and wait uses it when given
        /// no time.
        /// </summary>
        public const float Frame = 1f / 30f;

        /// <summary>
        /// Names of the music clips. MusicName returns only these, so every scene's _musicName
        /// names an existing clip.
        /// </summary>
        private static readonly string[] MusicNames = { "room", "shop", "bank", "office", "conference" };

        /// <summary>
        /// Names of the sound clips, built into empty clips the same way as the music.
        /// </summary>
        private static readonly string[] SoundNames = { "money_up", "complete" };

        /// <summary>
        /// Runs before Stage is first used, and so before Start and any BuildScene. It maps each
        /// list dialog to the row view its _itemSample gets; a list type not named here gets a bare
        /// Text sample.
        /// </summary>
        static Stage()
        {
            Builder.ItemSamples[typeof(PurchaseItemsListDialog)] = typeof(PurchaseItemView);
            Builder.ItemSamples[typeof(PremPurchaseItemsListDialog)] = typeof(PremPurchaseItemView);
            Builder.ItemSamples[typeof(ConfCompetitionListDialog)] = typeof(ConfCompetitionItemView);
            Builder.ItemSamples[typeof(WorkplacesListDialog)] = typeof(WorkplaceItemView);
            Builder.ItemSamples[typeof(NewOrdersListDialog)] = typeof(NewOrderItemView);
            Builder.ItemSamples[typeof(LevelUpDialog)] = typeof(NewLevelItem);
        }

        /// <summary>
        /// Starts the game on the data folder: the kept objects, then the first scene.
        /// </summary>
        public static void Start(string dataPath)
        {
            // Stored as a full path, so a relative folder such as the default "save" resolves
            // against the working directory at start and then stays fixed.
            Application.persistentDataPath = Path.GetFullPath(dataPath);
            // Registered before LoadScene below, so the very first load can build its scene.
            Host.SceneBuilder = BuildScene;
            // The billing product list holds one entry per premium purchase, made from that
            // purchase's SKU.
            NPSettings.Billing.Products = PremPurchasesContainer.GetPremPurchases().Select(purchase => new BillingProduct(purchase.Sku)).ToArray();
            // Both components go onto one object, filled in this order.
            Keep("DataHelper", typeof(SimpleSQLManager), typeof(DataHelper));
            // Keep returns the last component it filled, here the player itself. An array of clips
            // is not an int, so Set stores it as it is.
            Builder.Set(Keep("MusicPlayer", typeof(MusicPlayer)), "_audioClips", Clips(MusicNames));
            Builder.Set(Keep("SoundPlayer", typeof(SoundPlayer)), "_audioClips", Clips(SoundNames));
            Keep("PremPurchaseHelper", typeof(PremPurchaseHelper));
            Keep("ServicesHelper", typeof(ServicesHelper));
            Keep("SavingHelper", typeof(SavingHelper));
            Keep("CodebaseHelper", typeof(CodebaseHelper));
            // Keep made every kept object inactive, so no Awake ran while the others were still
            // unwired; they all start here. The roots are copied to a list first, so scripts run
            // by activation cannot change the sequence being walked.
            foreach (GameObject kept in Host.Roots.Where(root => !root.activeSelf).ToList())
            {
                kept.SetActive(true);
            }
            // The load is only requested here. Settle's frames then build and start the scene.
            SceneManager.LoadScene(FirstScene);
            Settle();
        }

        /// <summary>
        /// A few frames: a requested scene is built in the first and started in the second, and a
        /// dialog its Start opens starts in the third.
        /// </summary>
        public static void Settle()
        {
            // Three steps, 0.1 s of simulated time in all.
            for (int i = 0; i < 3; i++)
            {
                Host.Step(Frame);
            }
        }

        /// <summary>
        /// The object is deactivated before any component is added, so each Awake waits for the
        /// activation in Start. Types are filled in order on the one object, and the last one's
        /// component is returned.
        /// </summary>
        private static Component Keep(string name, params Type[] types)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            Component component = null;
            foreach (Type type in types)
            {
                component = Builder.Fill(gameObject, type);
            }
            return component;
        }

        /// <summary>
        /// Empty mono clips at 44100 Hz, zero samples long, each carrying one of the given names.
        /// </summary>
        private static AudioClip[] Clips(string[] names)
        {
            return names.Select(clipName => AudioClip.Create(clipName, 0, 1, 44100, false)).ToArray();
        }

        /// <summary>
        /// Called through Host.SceneBuilder with the name of the scene being loaded.
        /// </summary>
        public static void BuildScene(string name)
        {
            SceneType sceneType;
            // Names that are no SceneType, and Headquarter, are logged and get no objects.
            if (!Enum.TryParse(name, out sceneType) || sceneType == SceneType.Headquarter)
            {
                Debug.LogError("[Player] no scene named " + name);
                return;
            }
            // The root stays inactive until the end, so no script in the scene wakes before all
            // its fields and buttons are set.
            GameObject root = new GameObject(name);
            root.SetActive(false);
            // Dialog templates live under their own inactive root, so they never start themselves;
            // SceneDialogs only holds references to them.
            Transform prefabs = Builder.Make("Prefabs", null).transform;
            prefabs.gameObject.SetActive(false);

            root.AddComponent<Canvas>();
            SceneDialogs sceneDialogs = root.AddComponent<SceneDialogs>();
            // Each pair names a SceneDialogs field and the component type of the template stored
            // in it.
            foreach (var prefab in new[]
            {
                Tuple.Create("_statsDialogPrefab", typeof(PlayerStatsDialog)),
                Tuple.Create("_playerViewDialogPrefab", typeof(PlayerViewDialog)),
                Tuple.Create("_levelUpDialogPrefab", typeof(LevelUpDialog)),
                Tuple.Create("_commonDialogPrefab", typeof(CommonDialog)),
                Tuple.Create("_menuDialogPrefab", typeof(MenuDialog)),
                Tuple.Create("_programmTypeDialogPrefab", typeof(ProgrammTypeDialog)),
                Tuple.Create("_appCompleteDialogPrefab", typeof(AppCompleteDialog)),
                Tuple.Create("_appAuctionDialogPrefab", typeof(AppAuctionDialog)),
                Tuple.Create("_purchasesListDialogPrefab", typeof(PurchaseItemsListDialog)),
                Tuple.Create("_premPurchasesListDialogPrefab", typeof(PremPurchaseItemsListDialog)),
                Tuple.Create("_bankInfoDialogPrefab", typeof(BankInfoDialog)),
                Tuple.Create("_bankWithdrawDialogPrefab", typeof(BankWithdrawDialog)),
                Tuple.Create("_bankTaxDialogPrefab", typeof(BankTaxDialog)),
                Tuple.Create("_bankDepositTypeDialogPrefab", typeof(BankDepositTypeDialog)),
                Tuple.Create("_bankDepositDialogPrefab", typeof(BankDepositDialog)),
                Tuple.Create("_workplacesDialogPrefab", typeof(WorkplacesListDialog)),
                Tuple.Create("_newOrdersDialogPrefab", typeof(NewOrdersListDialog)),
                Tuple.Create("_confCompetitionListDialog", typeof(ConfCompetitionListDialog)),
                Tuple.Create("_competitionDialogPrefab", typeof(Competition)),
                Tuple.Create("_listenConfDialogPrefab", typeof(ConferenceListenDialog)),
                Tuple.Create("_talkConfDialogPrefab", typeof(ConferenceTalkDialog)),
                Tuple.Create("_winDialogPrefab", typeof(WinDialog)),
                Tuple.Create("_pcDialogPrefab", typeof(PcCoderDialog)),
                Tuple.Create("_progressLayoutPrefab", typeof(LoadingSpinner))
            })
            {
                Builder.Set(sceneDialogs, prefab.Item1, Prefab(prefabs, prefab.Item2));
            }
            // Fill comes after the Sets. It reuses the SceneDialogs already on the root and skips
            // any field that holds an object, so only references still empty get new children. If
            // it ran first, it would also make a plain child for each prefab field, which the Sets
            // would then replace.
            Builder.Fill(root, typeof(SceneDialogs));

            Builder.Set(root.AddComponent<HelpScene>(), "_helpViewPrefab", Prefab(prefabs, typeof(HelpView)));
            // MusicName maps the scene to one of MusicNames.
            Builder.Set(root.AddComponent<CommonScene>(), "_musicName", MusicName(sceneType));

            // Builder wires the panel's own serialized references, which gives its sliders the
            // _content objects read below.
            PanelScript panel = Builder.Add<PanelScript>(root.transform, "Panel");
            SceneButton(panel.transform, "Menu", () => sceneDialogs.ShowMenuDialog());
            SceneButton(panel.transform, "Stats", () => sceneDialogs.ShowStatsDialog(null));
            // The slider's _content is a plain child that Builder made for that field, and the
            // location buttons go inside it.
            Transform locations = Builder.Get<GameObject>(panel._locationButtonSlider, "_content").transform;
            foreach (SceneType location in new[] { SceneType.Room1, SceneType.Shop, SceneType.Bank, SceneType.Office, SceneType.Conference, SceneType.Competition })
            {
                // Room1's button is named "Room", so it is pressed with "click Room"; the other
                // buttons take their SceneType names.
                GameObject locationButton = Builder.Add<Button>(locations, location == SceneType.Room1 ? "Room" : location.ToString()).gameObject;
                // Fill puts the location script on the button's own object, next to the Button.
                Builder.Set(Builder.Fill(locationButton, typeof(LocationButtonScript)), "_sceneType", location);
            }

            // Every parsed type except Headquarter reaches here. Room2 and Room3 share Room1's
            // build, and Competition shares Conference's.
            switch (sceneType)
            {
                case SceneType.Room1:
                case SceneType.Room2:
                case SceneType.Room3:
                    BuildRoom(root, sceneType, panel, prefabs);
                    break;
                case SceneType.Shop:
                    ShopScene shopScene = root.AddComponent<ShopScene>();
                    SceneButton(root.transform, "Food", shopScene.ShowFoodDialog);
                    SceneButton(root.transform, "Upgrades", shopScene.ShowUpgradesDialog);
                    SceneButton(root.transform, "PcUpgrades", shopScene.ShowPcUpgradesDialog);
                    break;
                case SceneType.Bank:
                    SceneButton(root.transform, "Deposit", sceneDialogs.ShowBankDepositTypeDialog);
                    SceneButton(root.transform, "Info", sceneDialogs.ShowBankInfoDialog);
                    SceneButton(root.transform, "Tax", sceneDialogs.ShowBankTaxDialog);
                    break;
                case SceneType.Office:
                    BuildOffice(root);
                    break;
                case SceneType.Conference:
                case SceneType.Competition:
                    ConfCompetitionScene confCompetitionScene = root.AddComponent<ConfCompetitionScene>();
                    foreach (ConfCompetitionType type in new[] { ConfCompetitionType.MedalCompetition, ConfCompetitionType.CupCompetition, ConfCompetitionType.ListenConf, ConfCompetitionType.TalkConf })
                    {
                        // Each foreach iteration has its own type variable, so each button's
                        // listener passes its own competition type.
                        SceneButton(root.transform, type.ToString(), () => confCompetitionScene.ShowConfCompetitions(type));
                    }
                    break;
            }
            // Activating last lets the whole tree wake at once, with every reference already set.
            root.SetActive(true);
        }

        /// <summary>
        /// Room scenes get upgrade and room scripts, their buttons, the panel's action buttons, and
        /// one view per upgrade of this room.
        /// </summary>
        private static void BuildRoom(GameObject root, SceneType sceneType, PanelScript panel, Transform prefabs)
        {
            UpgradeScene upgradeScene = root.AddComponent<UpgradeScene>();
            Builder.Set(upgradeScene, "_sceneType", sceneType);
            // The particle template sits under the inactive prefab holder, like the dialog
            // templates.
            Builder.Set(upgradeScene, "_appearParticlePrefab", Builder.Make("AppearParticle", prefabs));
            RoomScene roomScene = root.AddComponent<RoomScene>();
            SceneButton(root.transform, "Upgrades", upgradeScene.ShowUpgradesDialog);
            SceneButton(root.transform, "PcUpgrades", upgradeScene.ShowPcUpgradesDialog);
            SceneButton(root.transform, "Pc", roomScene.StartWriteProgramm);
            // The three action buttons go into the action slider's content rather than onto the
            // root.
            Transform actions = Builder.Get<GameObject>(panel._actionActionSlider, "_content").transform;
            SceneButton(actions, "Food", () => upgradeScene.ShowFoodDialog(null));
            SceneButton(actions, "Rest", () => upgradeScene.ShowRestDialog(null));
            SceneButton(actions, "Healing", () => upgradeScene.ShowHealingDialog(null));

            // What the room shows: every upgrade of this room, and the gold PC and keyboard over its PCs.
            Transform views = Builder.Make("Views", root.transform).transform;
            // An upgrade belongs to the room whose upper-cased name prefixes its type. Room2 gives
            // "ROOM2_", so ROOM2_X is shown there and ROOM1_X is not.
            string prefix = sceneType.ToString().ToUpperInvariant() + "_";
            foreach (Upgrade upgrade in UpgradesContainer.GetUpgrades().Where(upgrade => upgrade.UpgradeType.ToString().StartsWith(prefix)))
            {
                View<UpgradeSceneView>(views, upgrade.UpgradeType.ToString(), upgrade, IconPath(upgrade));
                // An upgrade that any PC uses also gets gold PC and gold keyboard views, named
                // after it and marked with their premium purchase type.
                if (PcsContainer.GetPcs().Any(pc => pc.UpgradeType == upgrade.UpgradeType))
                {
                    Builder.Set(View<PremUpgradeSceneView>(views, "GOLD_PC_" + upgrade.UpgradeType, upgrade, "PremPurchases/gold_comp"), "_premPurchaseType", PremPurchaseType.Pc);
                    Builder.Set(View<PremUpgradeSceneView>(views, "GOLD_KEYBOARD_" + upgrade.UpgradeType, upgrade, "PremPurchases/gold_keyboard"), "_premPurchaseType", PremPurchaseType.Keyboard);
                }
            }
        }

        private static string IconPath(Upgrade upgrade)
        {
            // Folder and file name are joined as they are, with nothing put between them.
            return upgrade.IconsFolder + upgrade.IconName;
        }

        /// <summary>
        /// T derives from UpgradeSceneView, for which Fill adds an Image before the view itself.
        /// That is why GetComponent&lt;Image&gt; below finds one.
        /// </summary>
        private static T View<T>(Transform parent, string name, Upgrade upgrade, string sprite) where T : UpgradeSceneView
        {
            T view = Builder.Add<T>(parent, name);
            // The view learns which upgrade it shows before it wakes, because the scene root is
            // still inactive.
            Builder.Set(view, "_activeUpgradeType", upgrade.UpgradeType);
            view.GetComponent<Image>().sprite = Resources.Load<Sprite>(sprite);
            return view;
        }

        /// <summary>
        /// The office scene gets three buttons and one view per workplace.
        /// </summary>
        private static void BuildOffice(GameObject root)
        {
            OfficeScene officeScene = root.AddComponent<OfficeScene>();
            // Each of the three office buttons gets an Icon image child, and the buttons are
            // stored in _officeButtons in this order.
            Button[] officeButtons =
            {
                SceneButton(root.transform, "Workplaces", officeScene.ShowWorkspacesListDialog),
                SceneButton(root.transform, "NewOrder", officeScene.ShowNewOrderDialog),
                SceneButton(root.transform, "BuyWorkplace", officeScene.ShowWorkspacePurchaseDialog)
            };
            foreach (Button button in officeButtons)
            {
                Builder.Add<Image>(button.transform, "Icon");
            }
            Builder.Set(officeScene, "_officeButtons", officeButtons);
            Transform workplaces = Builder.Make("Workplaces", root.transform).transform;
            foreach (Workplace workplace in WorkplacesContainer.GetWorkplaces())
            {
                WorkplaceSceneView view = Builder.Add<WorkplaceSceneView>(workplaces, "Workplace" + workplace.Number);
                // Each view gets its workplace number, and an Image (reused if already there)
                // showing Office/workplace_ followed by that number.
                Builder.Set(view, "_workspaceNumber", workplace.Number);
                Builder.Fill(view.gameObject, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("Office/workplace_" + workplace.Number);
            }
        }

        private static string MusicName(SceneType sceneType)
        {
            // Room1, Room2 and Room3 fall to the default, and every value returned is one of
            // MusicNames.
            switch (sceneType)
            {
                case SceneType.Shop:
                    return "shop";
                case SceneType.Bank:
                    return "bank";
                case SceneType.Office:
                    return "office";
                case SceneType.Conference:
                case SceneType.Competition:
                    return "conference";
                default:
                    return "room";
            }
        }

        /// <summary>
        /// A button of the scene file, with its On Click entry.
        /// </summary>
        private static Button SceneButton(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            // The listener is added in code, so Click reaches it through onClick.Invoke. The
            // button is returned for callers that keep it, as BuildOffice does.
            Button button = Builder.Add<Button>(parent, name);
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// Fill puts a Text on the same object as the LocalizedText, and the key is set before
        /// anything wakes.
        /// </summary>
        private static LocalizedText Label(Transform parent, string name, string textKey)
        {
            LocalizedText label = Builder.Add<LocalizedText>(parent, name);
            Builder.Set(label, "_textKey", textKey);
            return label;
        }

        /// <summary>
        /// A prefab: built under the inactive holder with what the prefab file would set.
        /// </summary>
        private static GameObject Prefab(Transform holder, Type type)
        {
            // Built under the inactive holder and named after its type, so none of its scripts
            // wake while the settings below are applied.
            Component component = Builder.Add(type, holder, type.Name);
            Transform transform = component.transform;
            string titleKey = TitleKey(type);
            // Only dialogs listed in TitleKey get a _title label.
            if (titleKey != null)
            {
                Label(transform, "_title", titleKey);
            }
            // Searches include inactive objects, which everything here is. An int handed to Set
            // for a component array makes that many children, so _texts gets three: _texts0 to
            // _texts2.
            foreach (TextsLine line in component.GetComponentsInChildren<TextsLine>(true))
            {
                Builder.Set(line, "_texts", 3);
            }
            foreach (LanguageSwitcher switcher in component.GetComponentsInChildren<LanguageSwitcher>(true))
            {
                Builder.Set(switcher, "_localeImages", net.branovia.developer.Constants.Locales.Select(locale => Resources.Load<Sprite>("Locales/" + locale)).ToArray());
            }
            // The complete text's plain object gets a LocalizedText, and each image array is made
            // with one or three children, named after the field plus an index.
            foreach (PcCoderScript coder in component.GetComponentsInChildren<PcCoderScript>(true))
            {
                Builder.Set(Builder.Fill(Builder.Get<GameObject>(coder, "_completeText"), typeof(LocalizedText)), "_textKey", "pc_dialog_complete");
                Builder.Set(coder, "_pcImages", 1);
                Builder.Set(coder, "_keyboardImages", 3);
                Builder.Set(coder, "_goldKeyboardPcImages", 1);
                Builder.Set(coder, "_goldPcImages", 1);
                Builder.Set(coder, "_goldKeyboardImages", 3);
            }
            foreach (AutoClicker autoClicker in component.GetComponentsInChildren<AutoClicker>(true))
            {
                // Auto clickers are switched off in every template, so they start off.
                autoClicker.gameObject.SetActive(false);
            }
            if (component is Competition)
            {
                Builder.Set(Builder.Fill(Builder.Get<Button>(component, "_keyboardButton").gameObject, typeof(ConfCompetitionKeyboard)), "_keyboardImages", 3);
            }
            if (component is ConferenceListenDialog || component is ConferenceTalkDialog)
            {
                // The conference dialogs get a 6 by 10 grid and a 0.5 column path, and their alert
                // object gets its script.
                Builder.Set(component, "_width", 6);
                Builder.Set(component, "_height", 10);
                Builder.Set(component, "_columnPath", 0.5f);
                Builder.Fill(Builder.Get<GameObject>(component, "_alertObject"), typeof(ConfAllert));
            }
            if (component is HelpView)
            {
                // One skin per HelpViewType value, with its two sprites loaded by that value's
                // name.
                Builder.Set(component, "_skins", Enum.GetValues(typeof(HelpViewType)).Cast<HelpViewType>().Select(viewType => new HelpView.Skin
                {
                    HelpViewType = viewType,
                    TextBackSprite = Resources.Load<Sprite>("Help/text_back_" + viewType),
                    FaceSprite = Resources.Load<Sprite>("Help/face_" + viewType)
                }).ToList());
            }
            if (component is WinDialog)
            {
                Builder.Add<WinBoxAnimListener>(transform, "_winBox");
            }
            // Nest moves a field's object under another field's object, so the price text sits
            // inside its parent.
            foreach (PurchaseItemView item in component.GetComponentsInChildren<PurchaseItemView>(true))
            {
                Builder.Nest(item, "_priceParent", "_priceText");
            }
            foreach (WorkplaceItemView item in component.GetComponentsInChildren<WorkplaceItemView>(true))
            {
                // Order matters here. The cancel and video buttons go under _cancelParent first;
                // then _cancelParent itself moves under _activeParent, taking them along.
                Builder.Nest(item, "_blockedPrent", "_buyButton");
                Builder.Nest(item, "_emptyParent", "_takeOrderButton");
                Builder.Nest(item, "_cancelParent", "_cancelButton", "_videoButton");
                Builder.Nest(item, "_activeParent", "_priceText", "_expText", "_titleText", "_timerText", "_progressBar", "_completeButton", "_cancelParent");
            }
            if (component is CommonDialog)
            {
                // The positive and neutral buttons both read common_dialog_ok, and the negative
                // button reads common_dialog_cancel.
                Label(Builder.Get<Button>(component, "_positiveButton").transform, "_label", "common_dialog_ok");
                Label(Builder.Get<Button>(component, "_neutralButton").transform, "_label", "common_dialog_ok");
                Label(Builder.Get<Button>(component, "_negativeButton").transform, "_label", "common_dialog_cancel");
            }
            if (component is PlayerStatsDialog)
            {
                Builder.Set(Builder.Get<LocalizedText>(component, "_codingBonusesSumTitle"), "_textKey", "stats_coding_bonuses_sum");
                Builder.Set(Builder.Get<LocalizedText>(component, "_gamesSumTitle"), "_textKey", "stats_games_summary");
                Builder.Set(Builder.Get<LocalizedText>(component, "_appsSumTitle"), "_textKey", "stats_apps_summary");
                // Money amounts display with a dollar sign, and popularity with none.
                Builder.Get<ProgressBar>(component, "_moneyBar").Suffix = "$";
                Builder.Get<ProgressBar>(component, "_popularityBar").Suffix = string.Empty;
            }
            foreach (ToggleImageButton toggle in component.GetComponentsInChildren<ToggleImageButton>(true))
            {
                // The icon comes from the object name with underscores trimmed and "Button"
                // removed. For example, "_soundButton" loads Menu/sound_on and Menu/sound_off.
                string icon = "Menu/" + toggle.name.Trim('_').Replace("Button", string.Empty);
                Builder.Get<Image>(toggle, "_checkedImage").sprite = Resources.Load<Sprite>(icon + "_on");
                Builder.Get<Image>(toggle, "_uncheckedImage").sprite = Resources.Load<Sprite>(icon + "_off");
            }
            if (component is PremPurchaseItemsListDialog)
            {
                // The scroll transform's object gets a ScrollRect.
                Builder.Fill(Builder.Get<RectTransform>(component, "_scrollTransform").gameObject, typeof(ScrollRect));
            }
            if (component is AppAuctionDialog)
            {
                Builder.Set(Builder.Get<LocalizedText>(component, "_sellStateText"), "_textKey", "app_auction_dialog_run");
            }
            if (component is BankInfoDialog)
            {
                Label(transform, "_rate", "bank_info_dialog_rate");
            }
            if (component is BankTaxDialog)
            {
                Label(Builder.Get<Button>(component, "_payButton").transform, "_label", "bank_tax_dialog_pay");
            }
            if (component is ProgrammTypeDialog)
            {
                Label(Builder.Get<Button>(component, "_appButton").transform, "_label", "programm_type_dialog_app");
                Label(Builder.Get<Button>(component, "_gameButton").transform, "_label", "programm_type_dialog_game");
            }
            if (component is PcCoderDialog)
            {
                Label(Builder.Get<Button>(component, "_videoButton").transform, "_label", "pc_dialog_video");
            }
            if (component is LevelUpDialog)
            {
                Label(transform, "_itemsTitle", "level_up_dialog_items");
            }
            // The template's GameObject is what the SceneDialogs and HelpScene fields hold.
            return component.gameObject;
        }

        private static string TitleKey(Type dialogType)
        {
            // Keyed by the type's short name. Types not listed return null and get no title label.
            switch (dialogType.Name)
            {
                case "MenuDialog": return "menu_dialog_title";
                case "PlayerStatsDialog": return "stats_dialog_title";
                case "PlayerViewDialog": return "player_view_dialog_title";
                case "ProgrammTypeDialog": return "programm_type_dialog_title";
                case "BankInfoDialog": return "bank_info_dialog_title";
                case "BankTaxDialog": return "bank_tax_dialog_title";
                case "WorkplacesListDialog": return "workplaces_dialog_title";
                case "NewOrdersListDialog": return "office_orders_dialog_title";
                case "WinDialog": return "win_dialog_title";
                default: return null;
            }
        }
    }
}
