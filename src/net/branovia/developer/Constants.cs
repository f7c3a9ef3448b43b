/*
 * Holds the game's shared constants in one static class: icon folder prefixes, tick conversions,
 * message names, preference keys, store page addresses, energy costs, achievement and leaderboard
 * identifiers, and the supported locale codes. Every member is a compile-time const except
 * Locales, a static readonly array whose reference is fixed but whose elements callers could still
 * overwrite. Each icon folder string ends in a slash, so appending a file name to it gives a
 * relative path with no extra separator. The tick constants are built from one another, so
 * changing TicksPerMillisecond rescales every larger unit.
 */
using System;

namespace net.branovia.developer
{
    /// <summary>
    /// Константы
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Папка с иконками для улучшений
        /// </summary>
        public const string UpgradeIconsFolder = "Upgrades/";

        /// <summary>
        /// Папка с иконками для еды
        /// </summary>
        public const string FoodIconsFolder = "Food/";

        /// <summary>
        /// Папка с иконками для пк-улучшений
        /// </summary>
        public const string PcUpgradesIconsFolder = "PcUpgrades/";

        /// <summary>
        /// Папка с иконками для игрока
        /// </summary>
        public const string PlayerViewFolder = "PlayerView/";

        /// <summary>
        /// Папка с иконками для отдыха
        /// </summary>
        public const string RecreationIconsFolder = "Recreation/";

        /// <summary>
        /// Папка с иконками для доната за рубли
        /// </summary>
        public const string PremPurchaseIconsFolder = "PremPurchases/";

        /// <summary>
        /// Папка с иконками для заказов
        /// </summary>
        public const string OrderIconsFolder = "Office/";

        /// <summary>
        /// Папка с иконками для спонсоров к конкурсам
        /// </summary>
        public const string ConfCompetitionIconsFolder = "ConfCompetition/";

        #region Unit conversions

        /// <summary>
        /// A tick here is 100 nanoseconds, the same unit used by DateTime.Ticks and TimeSpan.Ticks,
        /// so these values can be added to or compared with those directly.
        /// </summary>
        public const long TicksPerMillisecond = 10000;
        /// <summary>
        /// Each larger unit multiplies the one before it, e.g. one second is 10,000 ticks per
        /// millisecond times 1000.
        /// </summary>
        public const long TicksPerSecond = TicksPerMillisecond * 1000;   // 10,000,000
        public const long TicksPerMinute = TicksPerSecond * 60;         // 600,000,000
        public const long TicksPerHour = TicksPerMinute * 60;           // 36,000,000,000
        /// <summary>
        /// A day of ticks is under 10^12, far inside the long range, so sums of many days are still
        /// safe to hold in a long.
        /// </summary>
        public const long TicksPerDay = TicksPerHour * 24;              // 864,000,000,000

        #endregion

        #region Intents

        /// <summary>
        /// Message name strings; each value is a distinct uppercase identifier, so two messages
        /// never compare equal by accident.
        /// </summary>
        public const string MessagePlayerStateChanged = "PLAYER_STATE_CHANGED";
        public const string MessagePlayerViewChanged = "PLAYER_VIEW_CHANGED";
        public const string MessagePlayerLevelUp = "PLAYER_LEVEL_UP";
        public const string MessagePlayerHospitalized = "PLAYER_HOSPITALIZED";
        public const string MessageUpgradesChanged = "UPGRADES_CHANGED";
        public const string MessageWorkplacesChanged = "WORKPLACES_CHANGED";
        public const string MessageWorkplacePurchased = "WORKPLACE_PURCHASED";
        public const string MessageLocaleChanged = "LOCALE_CHANGED";
        /// <summary>
        /// The constant name and its string value differ in wording; code compares against the
        /// value, so keep it unchanged to stay compatible with anything already listening for it.
        /// </summary>
        public const string MessageEarnByGames = "EARNED_BY_GAME";

        #endregion

        #region Intent parameters
        #endregion

        #region Shared preferences values
        #region String

        /// <summary>
        /// Key for a string preference value.
        /// </summary>
        public const string OfficePref = "office";

        #endregion

        #region Long

        #endregion

        #region Int
        #endregion

        #region Bool

        /// <summary>
        /// Key for a boolean preference that the name ties to the rate-app prompt having been
        /// shown.
        /// </summary>
        public const string RateAppPref = "rate_app_shown";

        #endregion
        #endregion

        #region Play Market
        /// <summary>
        /// Store page address for the Android build.
        /// </summary>
        public const string GooglePlayUrl = "https://play.google.com/store/apps/details?id=net.branovia.developer";
        #endregion

        #region App Store
        /// <summary>
        /// Store page address for the iOS build.
        /// </summary>
        public const string AppStoreUrl = "https://itunes.apple.com/us/app/developer-programmer-simulator/id1240777733";
        #endregion
        #region GooglePlay services

        #region Actions points settings
        /// <summary> Сколько энергии тратится за одно действие </summary>
        public const long EnergyPerAction = 50;

        /// <summary> Сколько энергии тратится за один тап по кнопке "программировать" </summary>
        public const long EnergyPerProgrammClick = 7;
        
        #endregion

        #region Achievements

        /// <summary>
        /// Achievement identifier strings; each ends in _ID and is passed as the key for the
        /// matching achievement.
        /// </summary>
        public const string AchievementWrite5Programs = "ACHIEVEMENT_WRITE_5_PROGRAMS_ID";
        public const string AchievementPublish5Games = "ACHIEVEMENT_PUBLISH_5_GAMES_ID";
        public const string AchievementNewApartment = "ACHIEVEMENT_NEW_APARTMENT_ID";
        public const string AchievementOpenOffice = "ACHIEVEMENT_OPEN_OFFICE_ID";
        public const string AchievementMoveToBarcelona = "ACHIEVEMENT_MOVE_TO_BARCELONA_ID";
        public const string AchievementFirstImportantCompetition = "ACHIEVEMENT_FIRST_IMPORTANT_COMPETITION_ID";
        public const string AchievementFirstImportantChampionship = "ACHIEVEMENT_FIRST_IMPORTANT_CHAMPIONSHIP_ID";
        public const string AchievementListenToAnImportantConference = "ACHIEVEMENT_LISTEN_TO_AN_IMPORTANT_CONFERENCE_ID";
        public const string AchievementSpeakAtAnImportantConference = "ACHIEVEMENT_SPEAK_AT_AN_IMPORTANT_CONFERENCE_ID";

        #endregion

        #region Leaderboards

        /// <summary>
        /// The only leaderboard identifier defined here.
        /// </summary>
        public const string LeaderboardRatingOfDevelopersPopularity = "LEADERBOARD_RATING_OF_DEVELOPERS_POPULARITY_ID";

        #endregion

        #endregion

        #region Locales

        /// <summary> Поддерживаемые локали </summary>
        public static readonly string[] Locales = {"ru", "en", "fr", "pt"};

        #endregion
    }
}
