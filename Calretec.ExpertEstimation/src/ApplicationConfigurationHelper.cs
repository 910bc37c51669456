using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// Reads typed values from the appSettings of the application's configuration file.
    /// </summary>
    public static class ApplicationConfigurationHelper
    {
        /// <summary>
        /// Returns the appSettings value of <paramref name="key"/> converted to <typeparamref name="T"/>
        /// (enums by name, other types through their invariant-culture type converter), or
        /// <paramref name="defaultValue"/> when the key is missing, empty or cannot be converted.
        /// </summary>
        public static T GetValueOrDefault<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            try
            {
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type.IsEnum)
                {
                    return (T)Enum.Parse(type, value.Trim(), true);
                }

                var converter = TypeDescriptor.GetConverter(type);
                return (T)converter.ConvertFromString(null, CultureInfo.InvariantCulture, value.Trim());
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex is OverflowException || ex.InnerException is FormatException)
            {
                return defaultValue;
            }
        }
    }
}
