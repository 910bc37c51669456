/*
 * Contract over System.Configuration app settings: read every setting or one by key, and write a
 * batch of key-value pairs into a given Configuration, with a bool result.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <summary>
    /// Provides access to App.Configs
    /// </summary>
    public interface IApplicationSettingsProvider
    {
        NameValueCollection GetAppSettings();

        string GetValueByKey(string key);

        bool AddOrUpdateConfigurationSetting(Configuration appConfig, Dictionary<string, string> valuesByKey);
    }
}
