/*
 * Reads the global configuration XML and turns its connection entries into ServerInfo objects,
 * keeping only those that pass ServerInfo.IsValid. A missing file, a deserialization error (which
 * is logged) or an empty connection list each yield an empty collection instead of an exception.
 * Callers therefore never need to handle failure here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Calretec.ExpertEstimation.Shell.UI.Models;

using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Client
{
    public static class ClientConfigurationLoader
    {
        public static IReadOnlyCollection<ServerInfo> LoadServerListsFromConfigFile()
        {
            var configPath = Constants.GlobalConfigPath;
            if (!File.Exists(configPath))
            {
                return Array.Empty<ServerInfo>();
            }

            ExpertEstimationConfigurationXmlModel model;
            try
            {
                model = DeserializeToModel(File.ReadAllBytes(configPath));
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to deserialize Config.xml file");
                return Array.Empty<ServerInfo>();
            }

            if (model.Configuration.Connections == null || model.Configuration.Connections.Length == 0)
            {
                return Array.Empty<ServerInfo>();
            }

            return model.Configuration.Connections
                .Select(c => new ServerInfo(c.Name?.Trim() ?? string.Empty, c.Uri?.Trim() ?? string.Empty))
                .Where(s => s.IsValid())
                .ToList();
        }

        /// <summary>
        /// Errors from XmlSerializer are not caught here; they reach the caller's catch block,
        /// which logs them.
        /// </summary>
        private static ExpertEstimationConfigurationXmlModel DeserializeToModel(byte[] data)
        {
            using (var memoryStream = new MemoryStream(data))
            {
                var ser = new XmlSerializer(typeof(ExpertEstimationConfigurationXmlModel));
                return (ExpertEstimationConfigurationXmlModel)ser.Deserialize(memoryStream);
            }
        }
    }
}
