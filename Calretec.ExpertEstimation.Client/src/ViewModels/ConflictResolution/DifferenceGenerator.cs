/*
 * Parse splits two difference texts into (parameter, value) lines, ToLookup folds each side into a
 * lookup, and Get joins them by parameter. The result is one Difference per parameter, in order of
 * first appearance: the existing text's parameters first, then those found only in the new one.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Turns the difference texts of a comparison (one "parameter\0value" line per difference, as
    /// CommonConstants.DifferenceFormatStringUsingNullDeliminator writes them) into rows of
    /// parameter, existing value and new value.
    /// </summary>
    public static class DifferenceGenerator
    {
        /// <summary>
        /// Lines are paired by parameter. With skipUnchanged, rows whose two values are equal are
        /// left out.
        /// </summary>
        public static IEnumerable<Difference> Get(string existingDifferences, string newDifferences, bool skipUnchanged = false)
        {
            var existing = Parse(existingDifferences);
            var added = Parse(newDifferences);
            var parameters = new List<string>();
            foreach (var line in existing)
            {
                if (!parameters.Contains(line.Key)) parameters.Add(line.Key);
            }

            // New-only parameters go after the existing ones, so an existing "A" against a new "B"
            // gives row A, then row B.
            foreach (var line in added)
            {
                if (!parameters.Contains(line.Key)) parameters.Add(line.Key);
            }

            // If a parameter repeats within one text, the lookup keeps its last value.
            var existingByParameter = ToLookup(existing);
            var newByParameter = ToLookup(added);
            var result = new List<Difference>();
            foreach (var parameter in parameters)
            {
                // A parameter missing from one side leaves that side's value null.
                existingByParameter.TryGetValue(parameter, out var existingValue);
                newByParameter.TryGetValue(parameter, out var newValue);
                // The check is ordinal, so "1.0" and "1" count as different. A parameter with an
                // empty value on one side and missing on the other is kept, because empty and null
                // differ.
                if (skipUnchanged && string.Equals(existingValue, newValue, StringComparison.Ordinal))
                {
                    continue;
                }

                result.Add(new Difference { Parameter = parameter, Existing = existingValue, New = newValue });
            }

            return result;
        }

        private static List<KeyValuePair<string, string>> Parse(string differences)
        {
            var result = new List<KeyValuePair<string, string>>();
            // Null, empty or whitespace text yields no lines.
            if (string.IsNullOrWhiteSpace(differences))
            {
                return result;
            }

            // Splits on CRLF or LF and drops empty lines.
            foreach (var line in differences.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var split = line.IndexOf('\0');
                // Without a NUL, the first ": " splits the line, so "Rate: 1.5" gives ("Rate",
                // "1.5"). With neither separator, the whole line is the parameter and the value is
                // empty.
                if (split < 0)
                {
                    split = line.IndexOf(": ", StringComparison.Ordinal);
                    result.Add(split < 0
                        ? new KeyValuePair<string, string>(line, string.Empty)
                        : new KeyValuePair<string, string>(line.Substring(0, split), line.Substring(split + 2)));
                    continue;
                }

                result.Add(new KeyValuePair<string, string>(line.Substring(0, split), line.Substring(split + 1)));
            }

            return result;
        }

        private static Dictionary<string, string> ToLookup(List<KeyValuePair<string, string>> lines)
        {
            var result = new Dictionary<string, string>();
            foreach (var line in lines)
            {
                result[line.Key] = line.Value;
            }

            return result;
        }
    }
}
