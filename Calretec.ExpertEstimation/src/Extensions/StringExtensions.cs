using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Extension methods for strings.
    /// </summary>
    public static class StringExtensions
    {
        private static readonly char[] TagSeparators = { ',', ';', '\r', '\n' };

        /// <summary>
        /// string.Format with the string as the format.
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNotNullOrWhiteSpace(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Returns the value unchanged when no existing name equals it; otherwise the value with
        /// the first counter (from 1, put in <paramref name="suffixFormat"/>) that gives a name not
        /// yet taken, e.g. "Name (2)".
        /// </summary>
        public static string ToUniqueString(this string value, IEnumerable<string> existing,
            StringComparison comparison = StringComparison.CurrentCultureIgnoreCase, string suffixFormat = " ({0})")
        {
            var taken = (existing ?? Enumerable.Empty<string>()).Where(i => i != null).ToArray();
            if (!taken.Any(i => string.Equals(i, value, comparison)))
            {
                return value;
            }

            for (var counter = 1; ; counter++)
            {
                var candidate = value + suffixFormat.FormatWith(counter);
                if (!taken.Any(i => string.Equals(i, candidate, comparison)))
                {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// Prefixes the value with two spaces for each indent level.
        /// </summary>
        public static string Indent(this string value, int indent)
        {
            return new string(' ', Math.Max(0, indent) * 2) + value;
        }

        /// <summary>
        /// True when the name can be written as a bare define (#name): a letter followed by letters
        /// or digits. Any other name has to be written in brackets (#[name]).
        /// </summary>
        public static bool IsUsableAsDefine(this string value)
        {
            return !string.IsNullOrEmpty(value) && char.IsLetter(value[0]) && value.All(char.IsLetterOrDigit);
        }

        /// <summary>
        /// Replaces each line break (CR LF, CR or LF) with <paramref name="replacement"/>; null stays null.
        /// </summary>
        public static string ReplaceCarriageReturn(this string value, string replacement)
        {
            return value?.Replace("\r\n", replacement).Replace("\r", replacement).Replace("\n", replacement);
        }

        /// <summary>
        /// Cuts the value to <paramref name="maxLength"/> characters, ending with "..." when cut.
        /// </summary>
        public static string LimitWithElipsis(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            return maxLength <= 3 ? value.Substring(0, maxLength) : value.Substring(0, maxLength - 3) + "...";
        }

        /// <summary>
        /// The tags of a tag line: separated by commas, semicolons or line breaks, trimmed, empty
        /// ones dropped.
        /// </summary>
        public static IEnumerable<string> ExtractTags(this string tags)
        {
            if (string.IsNullOrWhiteSpace(tags))
            {
                return Enumerable.Empty<string>();
            }

            return tags.Split(TagSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => i.Trim())
                .Where(i => i.Length > 0);
        }

        /// <summary>
        /// The tags of all the tag lines, in order, repeats kept.
        /// </summary>
        public static IEnumerable<string> ExtractTags(this IEnumerable<string> tagLines)
        {
            return tagLines.SelectMany(i => i.ExtractTags());
        }

        /// <summary>
        /// Joins the items with <paramref name="separator"/>, using <paramref name="lastSeparator"/>
        /// before the last one, e.g. "a, b or c".
        /// </summary>
        public static string JoinGrammatically(this IEnumerable<string> items, string separator, string lastSeparator)
        {
            var list = items.ToList();
            if (list.Count <= 1)
            {
                return string.Concat(list);
            }

            var sb = new StringBuilder();
            sb.Append(string.Join(separator, list.Take(list.Count - 1)));
            sb.Append(lastSeparator);
            sb.Append(list[list.Count - 1]);
            return sb.ToString();
        }

        /// <summary>
        /// Replaces each {key} token in the text with its value from <paramref name="values"/>; a
        /// token whose key has no value is replaced by <paramref name="missingValue"/>(key). Keys
        /// match regardless of case when <paramref name="ignoreCase"/> is set.
        /// </summary>
        public static string ParseFormattedText(this string text, IDictionary<string, string> values, Func<string, string> missingValue, bool ignoreCase)
        {
            if (text == null)
            {
                return null;
            }

            var comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            var lookup = new Dictionary<string, string>(comparer);
            foreach (var pair in values ?? new Dictionary<string, string>())
            {
                lookup[pair.Key] = pair.Value;
            }

            return System.Text.RegularExpressions.Regex.Replace(text, @"\{([^{}]+)\}", match =>
            {
                var key = match.Groups[1].Value;
                return lookup.TryGetValue(key, out var value) && value != null ? value : missingValue(key);
            });
        }

        /// <summary>
        /// The singular word for a count of 1, else the plural; by default the plural ending "s".
        /// </summary>
        public static string Pluralize(this int count, string singular = "", string plural = "s")
        {
            return count == 1 ? singular : plural;
        }

        /// <summary>
        /// The verb that agrees with the count: "is" for 1, else "are".
        /// </summary>
        public static string PluralizeWithIs(this int count)
        {
            return count.Pluralize("is", "are");
        }
    }
}
