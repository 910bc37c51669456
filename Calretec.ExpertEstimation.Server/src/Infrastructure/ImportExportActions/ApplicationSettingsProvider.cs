/*
 * Reads and writes application settings. GetAppSettings returns ConfigurationManager.AppSettings
 * as is, and GetValueByKey looks up a single key through ApplicationConfigurationHelper with a
 * null default. AddOrUpdateConfigurationSetting writes a batch of pairs into the Configuration
 * object the caller passes in, then saves it. Blank values are dropped, so this path can set or
 * add a setting but cannot clear one.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public class ApplicationSettingsProvider : IApplicationSettingsProvider
    {
        public NameValueCollection GetAppSettings()
        {
            return ConfigurationManager.AppSettings;
        }

        public string GetValueByKey(string key)
        {
            return ApplicationConfigurationHelper.GetValueOrDefault<string>(key, default(string));
        }

        public bool AddOrUpdateConfigurationSetting(Configuration appConfig, Dictionary<string, string> valuesByKey)
        {
            // Pairs whose value is null or whitespace are filtered out first. Existing keys are
            // overwritten and new keys are appended.
            foreach (KeyValuePair<string, string> kvp in valuesByKey.Where(x => !x.Value.IsNullOrWhiteSpace()))
            {
                if (appConfig.AppSettings.Settings.AllKeys.Contains(kvp.Key))
                {
                    Log.Information($"[ACI] Setting existing configuration key ({kvp.Key}) to {kvp.Value}");
                    appConfig.AppSettings.Settings[kvp.Key].Value = kvp.Value;
                }
                else
                {
                    Log.Information($"[ACI] Adding configuration key ({kvp.Key}) to {kvp.Value}");
                    appConfig.AppSettings.Settings.Add(kvp.Key, kvp.Value);
                }
            }

            try
            {
                // A ConfigurationErrorsException becomes a false result, and the changes made
                // above stay in appConfig without being saved. Other exceptions propagate to the
                // caller.
                appConfig.Save(ConfigurationSaveMode.Modified);
            }
            catch (ConfigurationErrorsException)
            {
                return false;
            }

            return true;
        }
    }
}
