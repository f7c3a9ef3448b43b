/*
 * Keeps two fixed lists of recreations and returns each one whole. There is no lookup by
 * RecreationType, so a caller finds an entry by scanning the list it came from. No type appears in
 * both lists.
 */
using System.Collections.Generic;
using Model;
using net.branovia.developer.Model;

namespace Helpers
{
    /// <summary>
    /// Fixed catalogue of recreations, one per RecreationType: healing ones restore health, rest
    /// ones restore energy, and some do both. Paid each time they are used.
    /// </summary>
    public static class RecreationsContainer
    {
        /// <summary>
        /// Eight entries, each with a Health bonus. Massage and Sanatorium also add Energy, and
        /// Fitotea and Sanatorium also add Int. The integer right after the type rises down the
        /// list: 0, 2, 4, 8, 12, 16, 22, 30.
        /// </summary>
        private static readonly List<Recreation> _healingRecreations = new List<Recreation>
        {
            new Recreation(RecreationType.Tablets, 0, "recreation_tablets_title", "recreation_tablets_description", "tablets", 3, 2,
                new Bonus(BonusType.Health, 1000)),
            new Recreation(RecreationType.Fitotea, 2, "recreation_fitotea_title", "recreation_fitotea_description", "fitotea", 8, 7,
                new Bonus(BonusType.Health, 2000),
                new Bonus(BonusType.Int, 2)),
            new Recreation(RecreationType.Pills, 4, "recreation_pills_title", "recreation_pills_description", "pills", 19, 11,
                new Bonus(BonusType.Health, 4000)),
            new Recreation(RecreationType.Injection, 8, "recreation_injection_title", "recreation_injection_description", "injection", 62, 38,
                new Bonus(BonusType.Health, 8000)),
            new Recreation(RecreationType.Ambulance, 12, "recreation_ambulance_title", "recreation_ambulance_description", "ambulance", 147, 103,
                new Bonus(BonusType.Health, 15000)),
            new Recreation(RecreationType.Massage, 16, "recreation_massage_title", "recreation_massage_description", "massage", 311, 189,
                new Bonus(BonusType.Health, 20000),
                new Bonus(BonusType.Energy, 10000)),
            new Recreation(RecreationType.Hospital, 22, "recreation_hospital_title", "recreation_hospital_description", "hospital", 684, 316,
                new Bonus(BonusType.Health, 50000)),
            new Recreation(RecreationType.Sanatorium, 30, "recreation_sanatorium_title", "recreation_sanatorium_description", "sanatorium", 1873, 1127,
                new Bonus(BonusType.Health, 100000),
                new Bonus(BonusType.Energy, 100000),
                new Bonus(BonusType.Int, 100))
        };

        /// <summary>
        /// Seven entries, each with an Energy bonus. Sport and Sea also add Health, and all but
        /// Sleep add Int. Sleep is the only recreation in either list with 0 in both integers after
        /// its last string. The integer right after the type rises: 0, 1, 3, 6, 10, 15, 25.
        /// </summary>
        private static readonly List<Recreation> _restRecreations = new List<Recreation>
        {
            new Recreation(RecreationType.Sleep, 0, "recreation_sleep_title", "recreation_sleep_description", "sleep", 0, 0,
                new Bonus(BonusType.Energy, 2000)),
            new Recreation(RecreationType.Game, 1, "recreation_game_title", "recreation_game_description", "game", 4, 6,
                new Bonus(BonusType.Energy, 2000),
                new Bonus(BonusType.Int, 3)),
            new Recreation(RecreationType.Cinema, 3, "recreation_cinema_title", "recreation_cinema_description", "cinema", 12, 13,
                new Bonus(BonusType.Energy, 3000),
                new Bonus(BonusType.Int, 5)),
            new Recreation(RecreationType.Sport, 6, "recreation_sport_title", "recreation_sport_description", "sport", 31, 19,
                new Bonus(BonusType.Energy, 4000),
                new Bonus(BonusType.Health, 1000),
                new Bonus(BonusType.Int, 10)),
            new Recreation(RecreationType.Football, 10, "recreation_football_title", "recreation_football_description", "football", 83, 67,
                new Bonus(BonusType.Energy, 8000),
                new Bonus(BonusType.Int, 15)),
            new Recreation(RecreationType.Trip, 15, "recreation_trip_title", "recreation_trip_description", "trip", 246, 154,
                new Bonus(BonusType.Energy, 20000),
                new Bonus(BonusType.Int, 30)),
            new Recreation(RecreationType.Sea, 25, "recreation_sea_title", "recreation_sea_description", "sea", 1042, 458,
                new Bonus(BonusType.Energy, 60000),
                new Bonus(BonusType.Health, 20000),
                new Bonus(BonusType.Int, 50))
        };

        /// <summary>
        /// Returns the list instance itself on each call, in the order written above.
        /// </summary>
        public static IEnumerable<Recreation> GetHealingRecreations()
        {
            return _healingRecreations;
        }

        /// <summary>
        /// Like the healing getter, this returns the one shared list, with Sleep first.
        /// </summary>
        public static IEnumerable<Recreation> GetRestRecreations()
        {
            return _restRecreations;
        }
    }
}
