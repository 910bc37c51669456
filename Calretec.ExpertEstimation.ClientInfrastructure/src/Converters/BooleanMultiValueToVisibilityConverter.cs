/*
 * Turns a set of bound bools into one Visibility. The result is Visible only when every value is
 * true; otherwise it is FalseValue.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(bool[]), typeof(Visibility))]
    public class BooleanMultiValueToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new System.InvalidOperationException("The target must be Visibility");

            // The values are cast one by one as All enumerates them below.
            var castedValues = values.Cast<bool>();
            if (castedValues == null)
                throw new System.InvalidOperationException("The specified values must all be boolean");

            // An empty values array passes All, so it yields Visible. {true, false} yields
            // FalseValue, which is Collapsed by default.
            return castedValues.All(b => b) ? Visibility.Visible : FalseValue;
        }


        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Setting this to Hidden keeps the element's layout space when it is not shown. Collapsed
        /// gives that space up.
        /// </summary>
        public Visibility FalseValue { get; set; } = Visibility.Collapsed;
    }
}
