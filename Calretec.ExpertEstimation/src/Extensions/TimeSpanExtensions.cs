using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Writes the span out in words, largest unit first, leaving out units that are zero and
        /// parts of a second, e.g. "1 hour, 5 minutes, 3 seconds".
        /// </summary>
        public static string ToVerboseString(this TimeSpan timeSpan)
        {
            var parts = new List<string>();
            AddPart(parts, timeSpan.Days, "day");
            AddPart(parts, timeSpan.Hours, "hour");
            AddPart(parts, timeSpan.Minutes, "minute");
            AddPart(parts, timeSpan.Seconds, "second");

            return parts.Count == 0 ? "0 seconds" : string.Join(", ", parts);
        }

        private static void AddPart(List<string> parts, int value, string unit)
        {
            if (value != 0)
            {
                parts.Add($"{value} {unit}{(Math.Abs(value) == 1 ? string.Empty : "s")}");
            }
        }
    }
}
