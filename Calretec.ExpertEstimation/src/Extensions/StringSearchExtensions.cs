using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Null-safe text matching and clean-up helpers used by searches, query filters and formulas.
    /// </summary>
    public static class StringSearchExtensions
    {
        /// <summary>
        /// True when the search text occurs anywhere in the value; a null value or search text never matches.
        /// </summary>
        public static bool SearchWithin(this string value, string searchString, StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            if (value == null || searchString == null)
                return false;

            return value.IndexOf(searchString, comparison) >= 0;
        }

        /// <summary>
        /// True when the value contains the phrase, ignoring case; a null value never has the phrase.
        /// </summary>
        public static bool HasThePhrase(this string value, string phrase)
        {
            return value.SearchWithin(phrase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null-safe ordinal Contains.
        /// </summary>
        public static bool ContainsEx(this string value, string searchString, StringComparison comparison = StringComparison.Ordinal)
        {
            return value.SearchWithin(searchString, comparison);
        }

        /// <summary>
        /// Null for null, empty or white space text; the text unchanged otherwise.
        /// </summary>
        public static string NullIfEmptyOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }

        /// <summary>
        /// Trims the text; null stays null.
        /// </summary>
        public static string SafeTrim(this string value)
        {
            return value?.Trim();
        }

        /// <summary>
        /// The file name without its last extension (any folder part is kept); null stays null.
        /// </summary>
        public static string WithoutFileExtension(this string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;

            var extension = Path.GetExtension(fileName);
            return string.IsNullOrEmpty(extension) ? fileName : fileName.Substring(0, fileName.Length - extension.Length);
        }

        /// <summary>
        /// Escapes the text so it matches itself literally inside a regular expression.
        /// </summary>
        public static string ToRegExCompatibleFormat(this string value)
        {
            return value == null ? null : Regex.Escape(value);
        }
    }
}
