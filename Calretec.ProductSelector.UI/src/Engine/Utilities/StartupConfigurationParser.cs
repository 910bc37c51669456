/*
 * Loads an optional JSON startup configuration from a file path.
 */
using System.IO;
using Newtonsoft.Json;
using Calretec.ProductSelector.UI.Models;

namespace Calretec.ProductSelector.UI.Engine.Utilities
{
    public static class StartupConfigurationParser
    {
        /// <summary>
        /// An absent file gives null with no exception; a file that exists but holds malformed JSON
        /// makes JsonConvert throw.
        /// </summary>
        public static StartupConfiguration GetStartupConfiguration(string configurationFilePath)
        {
            //if we don't have the file return null.
            return File.Exists(configurationFilePath)
                ? JsonConvert.DeserializeObject<StartupConfiguration>(File.ReadAllText(configurationFilePath))
                : null;
        }
    }
}
