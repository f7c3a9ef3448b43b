/*
 * Holds a static table of 51 levels and maps the player's experience, read from
 * PlayerStateContainer, onto it. GetCurrentLevel scans the table from its end for the first entry
 * whose Exp is at or below that experience. GetNextLevel steps one entry past that result, and
 * GetLevelByNumber reads an entry directly by list index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Model;

namespace Helpers
{
    public static class LevelsContainer
    {
        [NotNull]
        public static Level GetLevelByNumber(int number)
        {
            // The number is used straight as a list index, so 0 to 50 are accepted. A negative
            // number passes this check, and the list indexer then throws
            // ArgumentOutOfRangeException instead.
            if (number >= _levels.Count)
            {
                throw  new SystemException("No level for number: \"" + number + "\"");
            }

            return _levels[number];
        }

        [NotNull]
        public static Level GetCurrentLevel()
        {
            long exp = PlayerStateContainer.GetExp();

            // Selection is by position, not by the largest threshold: the highest index whose Exp
            // is at or below exp wins. An entry placed later therefore takes priority even if its
            // Exp is smaller than an earlier entry's.
            for (int i = _levels.Count - 1; i >= 0; i--)
            {
                if (exp >= _levels[i].Exp)
                {
                    return _levels[i];
                }
            }
            // Reached only when no entry's Exp is at or below exp, for example a negative exp,
            // since the first entry's arguments are all 0; the first entry then acts as the floor.
            return _levels[0];
        }

        [CanBeNull]
        public static Level GetNextLevel()
        {
            // Finds the current level's position and steps one past it. When the current level is
            // the final entry, the index becomes 51, which fails the Count test, so null is
            // returned.
            var nextLevelIdx = _levels.IndexOf(GetCurrentLevel()) + 1;

            return nextLevelIdx < _levels.Count ? _levels[nextLevelIdx] : null;
        }

        private static List<Level> _levels = new List<Level>
        {
            new Level(0, 0, 0),
            new Level(1, 31, 69),
            new Level(2, 102, 148),
            new Level(3, 188, 312),
            new Level(4, 431, 569),
            new Level(5, 1325, 1175),
            new Level(6, 1011, 3989),
            new Level(7, 2623, 5377),
            new Level(8, 5420, 6580),
            new Level(9, 8758, 16242),
            new Level(10, 19855, 20145),
            new Level(11, 14867, 45133),
            new Level(12, 31676, 53324),
            new Level(13, 67913, 52087),
            new Level(14, 33064, 116936),
            new Level(15, 37094, 147906),
            new Level(16, 58664, 166336),
            new Level(17, 145583, 124417),
            new Level(18, 142809, 177191),
            new Level(19, 218475, 156525),
            new Level(20, 239313, 195687),
            new Level(21, 193096, 306904),
            new Level(22, 303320, 266680),
            new Level(23, 297823, 347177),
            new Level(24, 288808, 436192),
            new Level(25, 389420, 420580),
            new Level(26, 415873, 484127),
            new Level(27, 368191, 626809),
            new Level(28, 233029, 866971),
            new Level(29, 558328, 651672),
            new Level(30, 791347, 538653),
            new Level(31, 872988, 587012),
            new Level(32, 573469, 1026531),
            new Level(33, 926064, 823936),
            new Level(34, 931762, 978238),
            new Level(35, 1211849, 868151),
            new Level(36, 457765, 1802235),
            new Level(37, 1002046, 1447954),
            new Level(38, 1315827, 1334173),
            new Level(39, 1041960, 1828040),
            new Level(40, 935522, 2174478),
            new Level(41, 843508, 2526492),
            new Level(42, 1676422, 1973578),
            new Level(43, 1399486, 2550514),
            new Level(44, 900497, 3399503),
            new Level(45, 1722630, 2977370),
            new Level(46, 2807778, 2392222),
            new Level(47, 2437705, 3412295),
            new Level(48, 2422860, 4277140),
            new Level(49, 2629480, 5170520),
            new Level(50, 2403210, 6796790),
        };
    }
}
