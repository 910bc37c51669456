using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(bool), typeof(Enum))]
    public class BooleanToEnumConverter : IValueConverter
    {
        /// <summary>
        /// Returns true when the bound value equals the member named by the parameter. The name is
        /// parsed against the value's own type, and a missing parameter or undefined value gives
        /// UnsetValue.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumString = parameter as string;
            if (enumString == null)
                return DependencyProperty.UnsetValue;

            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;
 
            var parameterValue = Enum.Parse(value.GetType(), enumString);
 
            return parameterValue.Equals(value);
        }
 
        /// <summary>
        /// A checked option yields the member named by the parameter; an unchecked one leaves the
        /// source as it is, since the option checked instead writes its own member.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is false)
                return System.Windows.Data.Binding.DoNothing;

            var enumString = parameter as string;
            if (enumString != null)
                return Enum.Parse(targetType, enumString);
 
            return DependencyProperty.UnsetValue;
        }
    }
}
