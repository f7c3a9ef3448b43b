/*
 * Small helpers for long and int clamping and min/max, a random long within a range, and
 * float-to-long rounding.
 */
using UnityEngine;

namespace net.branovia.developer.Utils {
    public static class MathUtils {
        /// <summary>
        /// Expects min &lt;= max. If min is greater, a value below min returns min: Clamp(5, 10, 3)
        /// gives 10.
        /// </summary>
        public static long Clamp(long value, long min, long max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public static long Max(long arg1, long arg2) {
            return arg1 > arg2 ? arg1 : arg2;
        }

        public static int Max(int arg1, int arg2) {
            return arg1 > arg2 ? arg1 : arg2;
        }

        public static int Min(int arg1, int arg2) {
            return arg1 < arg2 ? arg1 : arg2;
        }

        public static long RandomRange(long min, long max) {
            // Random.Range(0f, 1f) can return 1, so max itself can come back. With min 100, max
            // 200 and a draw of 0.25, the result is 125.
            return min + (long) (Random.Range(0.0f, 1.0f) * (max - min));
        }

        public static long RoundToLong(double f) {
            // Math.Round rounds halves to even: 2.5 gives 2 and 3.5 gives 4.
            return (long) System.Math.Round(f);
        }

        public static long CeilToLong(float f) {
            // Converting through decimal throws OverflowException for NaN, infinity or values
            // outside decimal's range.
            return (long) decimal.Ceiling(new decimal(f));
        }

        public static long FloorToLong(float f) {
            return (long) decimal.Floor(new decimal(f));
        }
    }
}
