using System;
using System.Windows.Data;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Converts a string into a truncated version.
    /// </summary>
    public class TruncateStringConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets Max length of string before truncating.
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        ///  Builds the truncated string from the initial value
        /// </summary>
        public object Convert(
            object value, 
            Type targetType, 
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Non-string values, including null, give null rather than their ToString text.
            var input = value as string;
            // Shortening follows MaxLength; its default of zero is passed through unchanged when
            // it is not set.
            return input?.LimitWithElipsis(MaxLength);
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
