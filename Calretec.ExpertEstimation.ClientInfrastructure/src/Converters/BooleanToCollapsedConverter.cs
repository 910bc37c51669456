/*
 * Maps a single bool to Visibility. By default true collapses the element; Inverse flips that so
 * true shows it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToCollapsedConverter : IValueConverter
    {
        /// <summary>
        /// When true, Convert uses InverseConversion: true gives Visible and false gives Collapsed.
        /// </summary>
        public bool Inverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both a null value and any non-bool value throw here.
            if(!(value is bool))
                throw new InvalidOperationException("Incoming value must be a boolean");

            var flag = (bool)value;
            return Inverse ? InverseConversion(flag) : Conversion(flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private Visibility InverseConversion(bool flag) => flag ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// This is the default mapping: true gives Collapsed and false gives Visible.
        /// </summary>
        private Visibility Conversion(bool flag) => flag ? Visibility.Collapsed : Visibility.Visible;
    }
}
