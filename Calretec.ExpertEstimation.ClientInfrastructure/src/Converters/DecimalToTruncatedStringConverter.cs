/*
 * Shortens a value's text to three digits after the first '.' and appends an ellipsis when more
 * digits follow.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    public class DecimalToTruncatedStringConverter : IValueConverter
    {
        public const string Ellipsis = "...";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringValue = value.ToString();
            var indexOfDecimal = stringValue.IndexOf('.');
            // For "3.14159", the point is at index 1 and the length 7 exceeds 5, so the text
            // becomes "3.141...". Text without a '.' passes through unchanged.
            if (indexOfDecimal > -1 && stringValue.Count() > indexOfDecimal + 4)
            {
                stringValue = stringValue.Substring(0, indexOfDecimal + 4) + Ellipsis;
            }

            return stringValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
