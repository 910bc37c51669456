/*
 * Computes the unit rate text for a cost schedule row. It takes the row item and a dictionary of
 * totals, picks the total stored under Key, divides it by the row's quantity, then rounds and
 * formats the result. The number of decimals comes from the user's display rounding options, which
 * are read on every conversion. Rows that cannot show a rate yield an empty string.
 */
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(Dictionary<string, decimal>), typeof(decimal?))]
    public class CostScheduleItemToUnitRateConverter : IMultiValueConverter
    {
        private readonly IUserSettingsProvider _userSettingsProvider;

        /// <summary>
        /// XAML needs a parameterless constructor, so this one resolves the settings provider from
        /// the container.
        /// </summary>
        public CostScheduleItemToUnitRateConverter()
            : this(IoC.Container.Resolve<IUserSettingsProvider>())
        { }

        public CostScheduleItemToUnitRateConverter(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }

        /// <summary>
        /// Names the dictionary entry holding this column's total. It must be set, or Convert
        /// throws.
        /// </summary>
        public string Key { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply exactly two values: the row item first, then the totals
            // dictionary.
            if (values == null || values.Length != 2)
                return null;

            if (string.IsNullOrWhiteSpace(Key))
                throw new InvalidOperationException("A key must be defined");

            var costScheduleItem = values[0] as ICostScheduleItem;
            // Summation rows and collapsed rows show no unit rate.
            if (costScheduleItem == null || costScheduleItem.IsSummation || costScheduleItem.IsCollapsed)
                return string.Empty;

            var dictionary = values[1] as IDictionary<string, decimal>;
            if (dictionary == null)
                return string.Empty;

            decimal total = 0;
            string unitCost = string.Empty;
            // A Key missing from the dictionary leaves unitCost empty.
            if (dictionary.TryGetValue(Key, out total))
            {
                // A null quantity divides by 1, so the total is shown as it is; a zero quantity
                // has no rate and leaves the text empty.
                var quantity = costScheduleItem.Quantity.GetValueOrDefault(1);
                if (quantity == 0)
                    return string.Empty;
                // A total of 250 over a quantity of 4 gives 62.5.
                total = total / quantity;

                DisplayRoundings roundings = _userSettingsProvider.GetSetting<OptionsModel>(s => s.Options).DisplayRoundings;

                // With CostScheduleUnitTotal set to 2, the format is "#,0.00", so 1234.5 displays
                // as "1,234.50".
                string formatString = "#,0." + new string('0', roundings.CostScheduleUnitTotal);
                // Math.Round rounds midpoints to even by default, so 2.125 becomes 2.12. The
                // separators come from the current thread culture, not the culture argument.
                unitCost = Math.Round(total, roundings.CostScheduleUnitTotal).ToString(formatString);
            }

            return unitCost;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
