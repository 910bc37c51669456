/*
 * Configures the DevExpress lightweight Win10Light theme at application startup and registers a
 * process-wide handler that logs terminating failures and hands every unhandled exception to the
 * bootstrapper's error report dialog.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using Serilog;

namespace Calretec.ProductSelector.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Overrides

        protected override void OnStartup(StartupEventArgs e)
        {
            // The theme is set before base.OnStartup raises the Startup event, so views opened
            // from Startup handlers already use it.
            CompatibilitySettings.UseLightweightThemes = true;
            var currentTheme = LightweightTheme.Win10Light;
            ApplicationThemeHelper.ApplicationThemeName = currentTheme.Name;
            base.OnStartup(e);

            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }

        #endregion

        #region Helpers

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            if (e.IsTerminating)
            {
                Log.Error("Product selector closing due to unrecoverable error");
            }

            AppBootstrapper.ShowErrorReport(ex);
        }
        #endregion
    }
}
