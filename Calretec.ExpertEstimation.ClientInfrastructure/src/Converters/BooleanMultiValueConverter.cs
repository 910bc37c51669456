/*
 * Combines the bound values of a WPF multi-binding into one bool. By default every value must
 * equal PassValue; with PassOnSingleValue set, one matching value is enough.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(bool[]), typeof(bool))]
    public class BooleanMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// When true, the result uses Any instead of All.
        /// </summary>
        public bool PassOnSingleValue { get; set; }
        public bool PassValue { get; set; } = true;

        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
                throw new System.InvalidOperationException("The target must be of type bool");

            var castedValues = values.Cast<bool>();
            if(castedValues == null)
                throw new System.InvalidOperationException("The specified values must all be bool");

            // With PassValue true and values {true, false}, All gives false and Any gives true.
            // With no values at all, Any gives false and All gives true.
            return PassOnSingleValue ? castedValues.Any(b => b == PassValue) : castedValues.All(b => b == PassValue);
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
