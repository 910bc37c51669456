/*
 * Parses number text that may have thousands separators, surrounding whitespace, a leading sign or
 * a decimal point into an int, using the current culture unless one is passed.
 */
using System.Globalization;

namespace Calretec.ExpertEstimation.Extensions.StringExtension
{
    public static class TryParseFormattedNumberToIntegerExtension
    {
        public static bool TryParseFormattedNumberToInteger(this string input, out int result)
        {
            return TryParseFormattedNumberToInteger(input, CultureInfo.CurrentCulture, out result);
        }

        public static bool TryParseFormattedNumberToInteger(this string input, CultureInfo cultureInfo, out int result)
        {
            // AllowDecimalPoint accepts a fraction only when it is all zeros: under en-US "
            // 1,234.00 " gives 1234, but "1,234.5" fails and result is 0.
            return int.TryParse(
                input,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                cultureInfo,
                out result);
        }
    }
}
