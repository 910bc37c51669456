// Stand-in for Serilog.Settings.AppSettings (not served on NuGet here): only ReadFrom.AppSettings().
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Serilog.Configuration;

namespace Serilog
{
    /// <summary>
    /// Reads logger settings from the appSettings of the application's configuration file.
    /// </summary>
    public static class AppSettingsLoggerConfigurationExtensions
    {
        private const string DefaultSettingPrefix = "serilog";

        /// <summary>
        /// Applies every appSettings key that starts with "serilog:" (or "<paramref name="settingPrefix"/>:"),
        /// prefix removed, as a Serilog key-value setting: e.g. serilog:minimum-level = Debug,
        /// serilog:enrich:with-property:Application = Server, serilog:using:X and serilog:write-to:X.
        /// With <paramref name="filePath"/> the appSettings of that configuration file are read instead.
        /// </summary>
        public static LoggerConfiguration AppSettings(this LoggerSettingsConfiguration settingConfiguration,
            string settingPrefix = null, string filePath = null)
        {
            if (settingConfiguration == null)
            {
                throw new ArgumentNullException(nameof(settingConfiguration));
            }

            var prefix = (string.IsNullOrEmpty(settingPrefix) ? DefaultSettingPrefix : settingPrefix) + ":";
            var settings = ReadAppSettings(filePath);

            var pairs = settings
                .Where(s => s.Key != null && s.Key.StartsWith(prefix, StringComparison.Ordinal))
                .Select(s => new KeyValuePair<string, string>(s.Key.Substring(prefix.Length), s.Value))
                .ToList();

            return settingConfiguration.KeyValuePairs(pairs);
        }

        private static IEnumerable<KeyValuePair<string, string>> ReadAppSettings(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                var appSettings = ConfigurationManager.AppSettings;
                return appSettings.AllKeys.Select(k => new KeyValuePair<string, string>(k, appSettings[k])).ToList();
            }

            var map = new ExeConfigurationFileMap { ExeConfigFilename = filePath };
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            return configuration.AppSettings.Settings.AllKeys
                .Select(k => new KeyValuePair<string, string>(k, configuration.AppSettings.Settings[k].Value))
                .ToList();
        }
    }
}
