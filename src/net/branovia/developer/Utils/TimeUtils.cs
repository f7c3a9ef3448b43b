using System;

namespace net.branovia.developer.Utils {
    /// <summary>
    /// The game clock. It is derived from the real UTC clock: at RealClockStart it reads
    /// GameClockStart, and from then on it runs GameTimeRate times faster than real time.
    /// </summary>
    public static class TimeUtils {
        /// <summary>
        /// Game seconds per real second: a game day passes in one real hour.
        /// </summary>
        public const long GameTimeRate = 24;

        private static readonly DateTime RealClockStart = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly DateTime GameClockStart = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long GetGameTicks() {
            return GameClockStart.Ticks + (DateTime.UtcNow.Ticks - RealClockStart.Ticks) * GameTimeRate;
        }

        public static DateTime GetGameDateTime() {
            return new DateTime(GetGameTicks(), DateTimeKind.Utc);
        }
    }
}
