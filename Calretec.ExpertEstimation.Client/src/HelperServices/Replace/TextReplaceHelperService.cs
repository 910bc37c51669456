using System;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Client.HelperServices.Replace
{
    /// <summary>
    /// The text work of the screens' Replace command (ISupportReplace): replaces a search term
    /// in a field's value and maps the field names the search offers to the screens' field enums.
    /// </summary>
    public static class TextReplaceHelperService
    {
        /// <summary>
        /// Replaces every occurrence of searchTerm in text by replacementTerm; with ignoreCase the
        /// search term matches in any case. A null or empty text or search term leaves the text
        /// as it is.
        /// </summary>
        public static string ReplaceTextInString(string text, string searchTerm, string replacementTerm, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(searchTerm))
            {
                return text;
            }

            var options = ignoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.None;
            return Regex.Replace(text, Regex.Escape(searchTerm), (replacementTerm ?? string.Empty).Replace("$", "$$"), options);
        }

        /// <summary>
        /// Whether the field name as the search shows it ("Entered By") names a member of TField;
        /// spaces are ignored and the case must match.
        /// </summary>
        public static bool CheckField<TField>(string fieldName, out TField field) where TField : struct
        {
            field = default;
            return !string.IsNullOrWhiteSpace(fieldName)
                   && Enum.TryParse(fieldName.Replace(" ", string.Empty), false, out field)
                   && Enum.IsDefined(typeof(TField), field);
        }
    }
}
