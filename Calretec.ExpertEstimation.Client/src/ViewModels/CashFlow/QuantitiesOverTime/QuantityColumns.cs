using System;
using System.Globalization;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// Names the quantity column of a date in the quantities over time grid ("Quantity_yyyyMMdd"),
    /// so the selected cells can be turned back into dates.
    /// </summary>
    public static class QuantityColumns
    {
        private const string Prefix = "Quantity_";
        private const string DateFormat = "yyyyMMdd";

        public static string GetFieldName(DateTime date) => Prefix + date.ToString(DateFormat, CultureInfo.InvariantCulture);

        /// <summary>
        /// The date of a quantity column's field name; null for any other column.
        /// </summary>
        public static DateTime? TryGetDate(string fieldName)
        {
            if (fieldName == null || !fieldName.StartsWith(Prefix, StringComparison.Ordinal)) return null;

            return DateTime.TryParseExact(fieldName.Substring(Prefix.Length), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : (DateTime?)null;
        }
    }
}
