using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Calretec.ExpertEstimation.Import
{
    /// <summary>
    /// Conversions of the text and values read from the legacy tables.
    /// </summary>
    public static class ImportExtensions
    {
        /// <summary>
        /// A property name as a dBase column name: the separator goes before each capital that
        /// follows a small letter or a digit, e.g. "TenTitle" gives "Ten_Title".
        /// </summary>
        public static string FromCamelCase(this string value, string separator)
        {
            var builder = new StringBuilder(value.Length + 4);

            for (var i = 0; i < value.Length; i++)
            {
                if (i > 0 && char.IsUpper(value[i]) && (char.IsLower(value[i - 1]) || char.IsDigit(value[i - 1])))
                {
                    builder.Append(separator);
                }

                builder.Append(value[i]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// A number written in the legacy text (invariant culture); null when blank or not a number.
        /// </summary>
        public static decimal? ToDecimal(this string value)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result)
                ? result
                : (decimal?)null;
        }

        public static bool IsNewLineChar(this char value)
        {
            return value == '\r' || value == '\n';
        }

        /// <summary>
        /// The legacy soft line break ('\x8D'), CR, LF and CRLF all become CRLF.
        /// </summary>
        public static string FixNewLines(this string value)
        {
            return value.Replace('\x8D', '\r').Replace("\r\n", "\r").Replace("\n", "\r").Replace("\r", "\r\n");
        }

        /// <summary>
        /// Plain text as a rich text (RTF) document: each line break becomes a paragraph, RTF
        /// control characters are escaped and characters beyond ASCII are written as \u.
        /// </summary>
        public static string ToRichTextFormatString(this string value)
        {
            var builder = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Segoe UI;}}\f0 ");
            var lines = (value ?? string.Empty).FixNewLines().Split(new[] { "\r\n" }, StringSplitOptions.None);

            for (var i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    builder.Append(@"\par ");
                }

                foreach (var character in lines[i])
                {
                    switch (character)
                    {
                        case '\\':
                        case '{':
                        case '}':
                            builder.Append('\\').Append(character);
                            break;
                        case '\t':
                            builder.Append(@"\tab ");
                            break;
                        default:
                            if (character > 127)
                            {
                                builder.Append(@"\u").Append((short)character).Append('?');
                            }
                            else
                            {
                                builder.Append(character);
                            }

                            break;
                    }
                }
            }

            return builder.Append('}').ToString();
        }

        extension(DateTime)
        {
            /// <summary>
            /// Reads a legacy (Calvetro) date. Blank dates and the all-zero date are written for
            /// "no date" and give false, like any text that does not fit the format.
            /// </summary>
            public static bool TryParseCalvetro(string value, string format, IFormatProvider provider, DateTimeStyles styles, out DateTime result)
            {
                if (string.IsNullOrWhiteSpace(value) || value.All(c => c == '0'))
                {
                    result = default(DateTime);
                    return false;
                }

                return DateTime.TryParseExact(value, format, provider, styles, out result);
            }
        }
    }
}
