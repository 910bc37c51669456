using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ApplicationConfiguration;
using Newtonsoft.Json;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    /// <summary>
    /// First step of a mass import, run before the container is built: carries the settings of the
    /// exported server (ServerApplicationConfiguration.acf in the Exports folder, the same encrypted
    /// JSON as the aggregate files) into this server's configuration file, so the new version starts
    /// with the old one's addresses, folders and tuning. Only settings with a value are written.
    /// </summary>
    public sealed class ApplicationConfigurationImporter
    {
        public const string ConfigurationFileName = "ServerApplicationConfiguration.acf";

        /// <summary>
        /// Setting keys that differ from the property names of ServerApplicationConfiguration.
        /// </summary>
        private static readonly Dictionary<string, string> _settingKeyByPropertyName = new Dictionary<string, string>
        {
            { nameof(ServerApplicationConfiguration.NancyApiEnabled), "Nancy.APIEnabled" },
            { nameof(ServerApplicationConfiguration.NancyFeatureToggle), "Nancy.FeatureToggle" },
        };

        private readonly IApplicationSettingsProvider _applicationSettingsProvider;

        public ApplicationConfigurationImporter() : this(new ApplicationSettingsProvider())
        {
        }

        public ApplicationConfigurationImporter(IApplicationSettingsProvider applicationSettingsProvider)
        {
            _applicationSettingsProvider = applicationSettingsProvider;
        }

        private static string ConfigurationFilePath => Path.Combine(FolderPaths.Exports, ConfigurationFileName);

        /// <summary>
        /// No exported configuration counts as success: the server keeps its own settings. A file
        /// that can't be read or a configuration that can't be saved stops the import.
        /// </summary>
        public ImportActionResult Import()
        {
            var filePath = ConfigurationFilePath;
            if (!File.Exists(filePath))
            {
                Log.Information("[ACI] No exported server configuration found at {FilePath}; current settings are kept.", filePath);
                return ImportActionResult.Success;
            }

            try
            {
                var json = Encoding.UTF8.GetString(File.ReadAllBytes(filePath).Decrypt());
                var exported = JsonConvert.DeserializeObject<ServerApplicationConfiguration>(json, JsonDocumentOperations.Settings);
                if (exported == null)
                {
                    Log.Error("[ACI] The exported server configuration {FilePath} is empty.", filePath);
                    return ImportActionResult.ErrorExit;
                }

                var valuesByKey = new Dictionary<string, string>();
                foreach (var property in typeof(ServerApplicationConfiguration).GetProperties())
                {
                    var key = _settingKeyByPropertyName.TryGetValue(property.Name, out var mappedKey) ? mappedKey : property.Name;
                    valuesByKey[key] = property.GetValue(exported) as string;
                }

                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (!_applicationSettingsProvider.AddOrUpdateConfigurationSetting(configuration, valuesByKey))
                {
                    Log.Error("[ACI] The server configuration {ConfigurationFile} could not be saved.", configuration.FilePath);
                    return ImportActionResult.ErrorExit;
                }

                ConfigurationManager.RefreshSection("appSettings");
                Log.Information("[ACI] Server configuration imported from {FilePath}.", filePath);
                return ImportActionResult.Success;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[ACI] Importing the server configuration from {FilePath} failed.", filePath);
                return ImportActionResult.ErrorExit;
            }
        }

        /// <summary>
        /// Moves the imported configuration file into the archive folder so a later import does not
        /// apply it again.
        /// </summary>
        public void ArchiveConfigFile(string archiveFolder)
        {
            FileArchiver.Archive(archiveFolder, ConfigurationFilePath, "Imported server configuration");
        }
    }
}
