/*
 * Holds the event table in a dictionary keyed by the room upgrade each event blocks. It answers
 * two questions: which event still stands before a given upgrade, and which events are of a given
 * kind. Get asks UpgradeUtils on every call, so its answer changes once the trophy is recorded as
 * purchased. GetConfCompetitions ignores purchase state.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;

namespace Helpers
{
    /// <summary>
    /// Fixed catalogue of the conferences and competitions, each keyed by the room upgrade that can
    /// only be bought once the event is won. Winning an event awards its trophy upgrade.
    /// </summary>
    public static class ReqConfCompetitionContainer
    {
        /// <summary>
        /// Ten events, one per key, each awarding a different trophy; every trophy named here has
        /// its own entry in UpgradesContainer. ROOM1_PC_2 and ROOM3_PC_IMAC are also PC room
        /// upgrades in PcsContainer, so those two PCs are held back by events, while ROOM2_PC_3 has
        /// none. A repeated key would throw ArgumentException when the class initialises.
        /// </summary>
        private static readonly Dictionary<UpgradeType, ConfCompetition> _confCompetitions = new Dictionary<UpgradeType, ConfCompetition>
        {
            {
                UpgradeType.ROOM1_LAMP_1,
                new ConfCompetition(ConfCompetitionType.ListenConf, "conf_listen_1_name", "conf_listen_1_description", "conf_listen_1",
                    80, 70, 61, 39, 6, 4, 0f, UpgradeType.ROOM1_BADGE_1)
            },
            {
                UpgradeType.ROOM1_CACTUS,
                new ConfCompetition(ConfCompetitionType.MedalCompetition, "competition_medal_1_name", "competition_medal_1_description", "competition_medal_1",
                    184, 116, 147, 103, 9, 6, 0f, UpgradeType.ROOM1_MEDAL_1)
            },
            {
                UpgradeType.ROOM1_BOOKS_3,
                new ConfCompetition(ConfCompetitionType.TalkConf, "conf_talk_1_name", "conf_talk_1_description", "conf_talk_1",
                    143, 107, 118, 82, 11, 9, 2f, UpgradeType.ROOM1_BADGE_2)
            },
            {
                UpgradeType.ROOM1_BOOKS_4,
                new ConfCompetition(ConfCompetitionType.MedalCompetition, "competition_medal_2_name", "competition_medal_2_description", "competition_medal_2",
                    312, 188, 287, 213, 14, 11, 5f, UpgradeType.ROOM1_MEDAL_2)
            },
            {
                UpgradeType.ROOM1_KETTLE_1,
                new ConfCompetition(ConfCompetitionType.ListenConf, "conf_listen_2_name", "conf_listen_2_description", "conf_listen_2",
                    396, 204, 412, 188, 17, 13, 5f, UpgradeType.ROOM1_BADGE_3)
            },
            {
                UpgradeType.ROOM1_PC_2,
                new ConfCompetition(ConfCompetitionType.MedalCompetition, "competition_medal_3_name", "competition_medal_3_description", "competition_medal_3",
                    587, 413, 523, 477, 22, 18, 10f, UpgradeType.ROOM1_MEDAL_3)
            },
            {
                UpgradeType.ROOM2,
                new ConfCompetition(ConfCompetitionType.CupCompetition, "competition_cup_1_name", "competition_cup_1_description", "competition_cup_1",
                    961, 539, 1046, 954, 53, 47, 10f, UpgradeType.ROOM1_CUP_1)
            },
            {
                UpgradeType.ROOM2_KETTLE_2,
                new ConfCompetition(ConfCompetitionType.TalkConf, "conf_talk_2_name", "conf_talk_2_description", "conf_talk_2",
                    3124, 1876, 2087, 1913, 48, 52, 15f, UpgradeType.ROOM2_BADGE_4)
            },
            {
                UpgradeType.ROOM3_PC_IMAC,
                new ConfCompetition(ConfCompetitionType.MedalCompetition, "competition_medal_4_name", "competition_medal_4_description", "competition_medal_4",
                    4871, 3129, 4215, 3785, 83, 67, 20f, UpgradeType.ROOM2_MEDAL_4)
            },
            {
                UpgradeType.ROOM3,
                new ConfCompetition(ConfCompetitionType.CupCompetition, "competition_cup_2_name", "competition_cup_2_description", "competition_cup_2",
                    9563, 5437, 10412, 9588, 146, 104, 30f, UpgradeType.ROOM2_CUP_2)
            }
        };

        /// <summary>
        /// The event still to be won before the given upgrade can be bought: null when there is none
        /// or its trophy is already won.
        /// </summary>
        public static ConfCompetition Get(UpgradeType upgradeType)
        {
            ConfCompetition confCompetition;
            // TryGetValue leaves the local null for an upgrade without an event, and && stops
            // there, so UpgradeUtils is asked only about trophies of events that exist. For
            // example, Get(ROOM1_LAMP_1) checks ROOM1_BADGE_1, while Get(ROOM1_TABLE_1) returns
            // null at once.
            if (_confCompetitions.TryGetValue(upgradeType, out confCompetition)
                && !UpgradeUtils.IsUpgradePurchased(confCompetition.UpgradeType))
            {
                return confCompetition;
            }
            // One null covers both cases, no event or its trophy already owned, so callers cannot
            // tell them apart from this result.
            return null;
        }

        public static List<ConfCompetition> GetConfCompetitions(ConfCompetitionType type)
        {
            // Builds a new list on every call, filtered from all ten events in dictionary
            // enumeration order, and empty rather than null when none match. MedalCompetition
            // gives four events and each other kind gives two.
            return _confCompetitions.Values.Where(confCompetition => confCompetition.Type == type).ToList();
        }
    }
}
