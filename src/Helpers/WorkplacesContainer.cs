/*
 * Keeps a fixed lookup of six workplaces keyed by number, built once when the class is first used,
 * and returns them one at a time by number or all together. The same instances come back on every
 * call.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Helpers
{
    public static class WorkplacesContainer
    {
        private static readonly Dictionary<long, Workplace> _workplaces = new Dictionary<long, Workplace>
        {
            {1, new Workplace(1, 2750, 250)},
            {2, new Workplace(2, 9600, 400)},
            {3, new Workplace(3, 24100, 900)},
            {4, new Workplace(4, 46250, 3750)},
            {5, new Workplace(5, 99350, 650)},
            {6, new Workplace(6, 498300, 1700)},
        };

        public static Workplace GetWorkplace(long number)
        {
            if (_workplaces.ContainsKey(number))
            {
                return _workplaces[number];
            }
            // A number outside 1 to 6 throws instead of returning null, so callers never get a
            // missing workplace back.
            throw new SystemException("No wokplace found for number : '"+number+"'");
        }

        public static IEnumerable<Workplace> GetWorkplaces()
        {
            return _workplaces.Values;
        }
    }
}
