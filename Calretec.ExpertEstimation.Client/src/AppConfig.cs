using System;
using System.Configuration;
using System.Reflection;

namespace Calretec.ExpertEstimation.Client
{
    /// <summary>
    /// Switches the configuration file of the current AppDomain, so ConfigurationManager reads the
    /// client's own config beside its assembly rather than the shell's.
    /// </summary>
    public static class AppConfig
    {
        public static void Change(string path)
        {
            // The assembly code base is a file URI; the AppDomain wants a local path.
            if (Uri.TryCreate(path, UriKind.Absolute, out var uri) && uri.IsFile)
            {
                path = uri.LocalPath;
            }

            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", path);
            ResetConfigurationManager();
        }

        /// <summary>
        /// ConfigurationManager caches the config it read first; clearing its state makes the next
        /// read load the new file. Runtimes without these fields read the new file anyway.
        /// </summary>
        private static void ResetConfigurationManager()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(ConfigurationManager).GetField("s_initState", flags)?.SetValue(null, 0);
            typeof(ConfigurationManager).GetField("s_configSystem", flags)?.SetValue(null, null);
            var clientConfigPaths = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigPaths");
            clientConfigPaths?.GetField("s_current", flags)?.SetValue(null, null);
        }
    }
}
