/*
 * Converts a nullable Color to a frozen SolidColorBrush, and back again for solid brushes.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    [ValueConversion(typeof(Color?), typeof(Brush))]
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or any value that is not a Color, gives a null color and so a null
            // brush.
            Color? color = value as Color?;
            if (!color.HasValue)
                return null;

            var brush = new SolidColorBrush(color.Value);
            // Freezing makes the brush immutable, so WPF can share it across threads without
            // tracking changes.
            brush.Freeze();
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a SolidColorBrush has a single color to return; any other brush gives null.
            var brush = value as SolidColorBrush;
            if (brush == null)
                return null;

            return brush.Color;
        }
    }
}
