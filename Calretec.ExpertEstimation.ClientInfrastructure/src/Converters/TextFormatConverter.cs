using System;
using System.Windows.Data;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Formats a text string according the bound or staticly set format string or default value if blank
    /// </summary>
    public class TextFormatConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        ///  Builds the value formatting based on the incoming condition and formatting element
        /// </summary>
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Null, empty and whitespace-only values are all replaced by DefaultValue, which may
            // itself be null.
            var convertedValue = value == null || string.IsNullOrWhiteSpace(value.ToString()) 
                ? DefaultValue 
                : value.ToString();
            // Without a format string the value is returned as is; otherwise it is passed to
            // FormatWith as the single argument.
            return string.IsNullOrWhiteSpace(FormatString) ? convertedValue : FormatString.FormatWith(convertedValue);
        }

        /// <summary>
        /// The inverse action, not required
        /// </summary>
        public object ConvertBack(
            object value, 
            Type targetType, 
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
