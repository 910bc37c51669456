// Stands in for DevExpress theming (CompatibilitySettings, ApplicationThemeHelper,
// LightweightTheme): the settings are kept, and windows use the standard WPF look.
namespace DevExpress.Xpf.Core
{
    public static class CompatibilitySettings
    {
        public static bool UseLightweightThemes { get; set; }
    }

    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }

        /// <summary>
        /// Takes the theme name saved in the application's settings (appSettings key
        /// "ApplicationThemeName") when one is saved; otherwise the current name stays.
        /// </summary>
        public static void UpdateApplicationThemeName()
        {
            var saved = System.Configuration.ConfigurationManager.AppSettings["ApplicationThemeName"];
            if (!string.IsNullOrWhiteSpace(saved))
            {
                ApplicationThemeName = saved;
            }
        }
    }

    public sealed class LightweightTheme
    {
        public static readonly LightweightTheme Win10Light = new LightweightTheme("Win10Light");

        private LightweightTheme(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
