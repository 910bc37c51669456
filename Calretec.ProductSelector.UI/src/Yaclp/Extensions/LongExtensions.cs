/*
 * Formats byte counts and remaining seconds as short readable text, using 1024-based units and
 * coarse time buckets.
 */
using System;
using Yaclp.Extensions;

namespace Calretec.ProductSelector.UI.Yaclp.Extensions
{
    public static class LongExtensions
    {
        /// <summary>
        /// Walks down from GB and divides by the first unit the count exceeds, formatting with no
        /// decimals, so 5,242,880 bytes exceeds 1,048,576 and gives 5 MB. A count equal to a limit
        /// drops to the next unit, so 1024 gives 1024 Bytes. Counts of 1 or less return 0 Bytes.
        /// </summary>
        public static string FormatBytes(this long bytes)
        {
            const int scale = 1024;

            var orders = new[] { "GB", "MB", "KB", "Bytes" };
            var max = (long)Math.Pow(scale, orders.Length - 1);

            foreach (var order in orders)
            {
                if (bytes > max)
                {
                    return $"{decimal.Divide(bytes, max):##} {order}";
                }

                max /= scale;
            }
            return "0 Bytes";
        }

        /// <summary>
        /// Below 15 seconds the calvetro count is shown. Above that the value rounds up to the next
        /// step, so 20 gives "30 seconds" and 150 gives "2 minutes".
        /// </summary>
        public static string FuzzyTimeRemaining(this long seconds)
        {
            if (seconds < 15)
            {
                return "{0} seconds".FormatWith(seconds);
            }

            if (seconds < 30)
            {
                return "30 seconds";
            }

            if (seconds < 40)
            {
                return "40 seconds";
            }

            if (seconds < 50)
            {
                return "50 seconds";
            }

            if (seconds < 90)
            {
                return "a minute";
            }

            // Integer division truncates, so 150 seconds gives 2 minutes. From 90 minutes on,
            // hours are truncated and raised to at least 2, so 100 minutes reads about 2 hours.
            var minutes = seconds / 60;
            if (minutes < 60)
            {
                return "{0} minutes".FormatWith(minutes);
            }

            if (minutes < 90)
            {
                return "about an hour";
            }

            var hours = minutes / 60;
            if (hours < 2)
            {
                hours = 2;
            }
            return "about {0} hours".FormatWith(hours);
        }
    }
}
