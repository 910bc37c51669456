/*
 * Supplies Excel number-format strings, either as fixed constants or built from parts. Every
 * builder composes its result from the thousands-aware Number overload: it starts with "0", puts
 * "#,##" in front for thousands grouping, and adds decimals. The currency, percent and scientific
 * builders then add their own prefix or suffix.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    public static class NumberFormat
    {
        public const string ThousandsSeparator    = "#,##";
        public const string ScientificSuffix      = "E+00";

        public const string Integer               = "0";
        public const string OneDecimal            = "0.0";
        public const string TwoDecimal            = "0.00";
        public const string ThreeDecimal          = "0.000";
        public const string General               = "General";
        public const string Percent               = "0.00%";
        public const string Scientific            = "0.00E+00";
        /// <summary>
        /// This equals CustomCurrency(thousands: true, decimalPlaces: 2).
        /// </summary>
        public const string Currency              = "$#,##0.00";
        public const string Accounting            = "_($* #,##0.00_);_($* (#,##0.00);_($* \"-\"??_);_(@_)";
        public const string Date                  = "yyyy-MM-dd";
    
        private static string DecimalPlaces(int decimalPlaces)
        {
            // For example, 3 gives ".000". Number calls this only for a positive count.
            return '.' + new string('0', decimalPlaces);
        }

        public static string Number(bool thousands = false, int decimalPlaces = 0)
        {
            string basePattern = Integer;

            if (thousands)
                basePattern = ThousandsSeparator + basePattern;

            // A count of zero or less adds no fraction part. For example, Number(true, 2) builds
            // "#,##0.00".
            if (decimalPlaces > 0)
                basePattern += DecimalPlaces(decimalPlaces);

            return basePattern;
        }

        /// <summary>
        /// With trimTrailingZeros the decimal places show only as far as they are not zero: 2 places
        /// gives "0.##"; without it this is the same as Number(thousands, decimalPlaces).
        /// </summary>
        public static string Number(bool trimTrailingZeros, int decimalPlaces, bool thousands = false)
        {
            // A positional call Number(true, 2) binds to the overload above, because that one
            // needs no defaulted parameter. This overload is reached only with three arguments or
            // by naming trimTrailingZeros.
            if (!trimTrailingZeros)
                return Number(thousands, decimalPlaces);

            var basePattern = thousands ? ThousandsSeparator + Integer : Integer;
            // For example, trimming with 2 places and thousands gives "#,##0.##".
            return decimalPlaces > 0 ? basePattern + '.' + new string('#', decimalPlaces) : basePattern;
        }

        public static string CustomCurrency(bool trimTrailingZeros, int decimalPlaces, char currencySymbol, bool thousands = false)
        {
            // A three-argument positional call such as CustomCurrency(true, 2, '€') binds to the
            // thousands overload below, which needs no default. This overload is reached with four
            // arguments or by naming trimTrailingZeros.
            return currencySymbol + Number(trimTrailingZeros, decimalPlaces, thousands);
        }

        public static string CustomPercent(bool thousands = false, int decimalPlaces = 0)
        {
            // For example, CustomPercent(false, 1) gives "0.0%".
            return Number(thousands, decimalPlaces) + '%';
        }

        public static string CustomCurrency(bool thousands = false, int decimalPlaces = 0, char currencySymbol = '$')
        {
            return currencySymbol + Number(thousands, decimalPlaces);
        }
        
        public static string CustomScientific(bool thousands = false, int decimalPlaces = 0)
        {
            // For example, CustomScientific(false, 2) gives "0.00E+00", the same as the Scientific
            // constant.
            return Number(thousands, decimalPlaces) + ScientificSuffix;
        }
    }
}
