using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Keeps ASCII letters and turns every other character into its UTF-8 bytes as "_xx"
        /// lowercase hex. Digits are encoded too, so the result starts with a letter or "_".
        /// Example: "a 1" becomes "a_20_31" and "é" becomes "_c3_a9".
        /// </summary>
        public static string GenerateValidFrameworkElementName(this string s)
        {
            return Regex.Replace(s, "[^a-zA-Z]", m => string.Concat(Encoding.UTF8.GetBytes(m.Value).Select(b => $"_{b:x2}")));
        }

        /// <summary>
        /// Encodes s the same way, then passes the result to format.FormatWith as its argument.
        /// </summary>
        public static string GenerateValidFrameworkElementName(this string s, string format)
        {
            return format.FormatWith(Regex.Replace(s, "[^a-zA-Z]", m => string.Concat(Encoding.UTF8.GetBytes(m.Value).Select(b => $"_{b:x2}"))));
        }

        public static string ToPath(this string fileUriString)
        {
            const string Search = "file:///";
            // Ordinal is not requested, so this prefix test is culture-sensitive.
            if (!fileUriString.StartsWith(Search))
            {
                throw new System.ArgumentException($"The supplied string must be a file uri.", nameof(fileUriString));
            }

            var s = fileUriString.Replace(Search, string.Empty);

            // strip the filename off the end until we are just looking at the path
            s = s.Substring(0, s.LastIndexOf(@"/", System.StringComparison.Ordinal));

            // convert all forward slashes to windows specific backwards slash
            s = s.Replace(@"/", @"\");
            return s;
        }

        /// <summary>
        /// Counts the number of occurances of the given text in the source string.
        /// </summary>
        /// <param name="source">The source string.</param>
        /// <param name="find">The text to find.</param>
        /// <returns></returns>
        public static int CountOccurances(this string source, string find)
        {
            // Case-insensitive. Removes every match and divides the lost length by find.Length.
            // Example: "abcABC" with "bc" gives (6 - 2) / 2 = 2. An empty find throws
            // ArgumentException.
            return (source.Length - source.ToUpper().Replace(find.ToUpper(), "").Length) / find.Length;
        }

        public static string ReplaceSpecialCharacters(this string s, string replacement)
        {
            // Symbols are replaced one at a time in this order. Characters not listed, such as
            // "_", ":", ";" and quotes, pass through unchanged.
            return new[] { "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "-", "=", "+", "|", @"\", "}", "]", "[", "{", "<", ",", ">", ".", "'", "/", "?", " " }
                .Aggregate(s, (current, c) => current.Replace(c, replacement));
        }

        /// <summary>
        /// Truncates strings that exceed the specified length.
        /// </summary>
        /// <param name="source">String that will be Truncated if it exceeds the specified length.</param>
        /// <param name="length">Maximum length of the string that will be returned.</param>
        /// <param name="strict">Flag specifying if Truncation from the end of the last word or instantaneously at the given length should be performed.</param>
        /// <param name="ellipsis">If true, an ellipses will be appended to the Truncated string.</param>
        /// <returns></returns>
        public static string Truncate(this string source, int length, bool strict = false, bool ellipsis = true)
        {
            // With ellipsis, length must be at least 3. Otherwise tpos is negative and LastIndexOf
            // throws.
            if (source.Length <= length)
            {
                return source;
            }

            var suffix = ellipsis ? "..." : "";
            // Reserves room for the suffix, so the result never exceeds length. Example: "hello
            // world foo" with length 10 gives tpos 7, the space at 5, and "hello...".
            var tpos = length - suffix.Length;

            int pos;

            if (strict)
            {
                pos = tpos;
            }
            else
            {
                var space_pos = source.LastIndexOf(' ', tpos);
                // When there is no space, or only one at index 0, the cut falls hard at tpos.
                pos = space_pos > 0 ? space_pos : tpos;
            }

            return source.Substring(0, pos) + suffix;
        }

        /// <summary>
        /// True if the two strings are equalt. Note that null and empty strings are considered equal.
        /// So ("a", null).IsEqualTo(null) == false whereas (null, "").IsEqualTo(null) == true
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsEqualTo(this string a, string b)
        {
            if (!string.IsNullOrEmpty(a))
            {
                // Ordinal and case-sensitive.
                return string.Equals(a, b);
            }

            return string.IsNullOrEmpty(b);
        }
    }
}
