// Stands in for the DevExpress.Xpf.Core converters the client infrastructure (007) uses: a colour
// to a solid brush (and back).
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Color color ? new SolidColorBrush(color) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is SolidColorBrush brush ? brush.Color : (object)null;
    }
}
