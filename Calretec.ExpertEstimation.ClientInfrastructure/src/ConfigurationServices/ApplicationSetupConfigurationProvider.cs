/*
 * Loads config.xml from the application data folder once, in the static constructor, and hands the
 * same deserialised model to every caller of GetConfigurationModel. A missing file, or any read or
 * deserialisation error, is logged and leaves the model null, so callers must handle null. The
 * file is not read again, so edits made while the application runs are not seen.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Constants;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ConfigurationServices;

public class ApplicationSetupConfigurationProvider : IApplicationSetupConfigurationProvider
{
    private const string ConfigurationFileName = "config.xml";
    private static readonly ExpertEstimationConfigurationFileModel _configurationModel;

    static ApplicationSetupConfigurationProvider()
    {
        string configFilePath = Path.Combine(CommonConstants.ApplicationDataPath, ConfigurationFileName);
        if (!File.Exists(configFilePath))
        {
            Log.Information("[ASCP] - GetConfigurationModel - An application configuration file could not be found.");
            return;
        }

        try
        {
            using MemoryStream ms = new MemoryStream(File.ReadAllBytes(configFilePath));
            XmlReaderSettings settings = new XmlReaderSettings
            {
                IgnoreComments = true,
                IgnoreWhitespace = true
            };

            using XmlReader reader = XmlReader.Create(ms, settings);
            XmlSerializer serializer = new XmlSerializer(typeof(ExpertEstimationConfigurationFileModel));
            _configurationModel = (ExpertEstimationConfigurationFileModel)serializer.Deserialize(reader);
            Log.Verbose("[ASCP] - GetConfigurationModel - Deserialising application configuration file from {LicenceDataFile}",
                configFilePath);
        }
        catch (Exception e)
        {
            // Errors are swallowed after logging, so a broken file never stops the type from
            // initialising.
            Log.Error(e, "[ASCP] - GetConfigurationModel - An Exception occurred while creating the application configuration model");
        }
    }

    public ExpertEstimationConfigurationFileModel GetConfigurationModel()
    {
        return _configurationModel;
    }
}
