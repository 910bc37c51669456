/*
 * Fetches the stored licence key, passes it to the network diagnostic service resolved from the
 * container, and binds the returned results to the list once the view loads; a null result is
 * shown as diagnostics being disabled.
 */
using System;
using System.Windows;
using Autofac;
using Calretec.ProductSelector.Core.Services;
using Calretec.ProductSelector.UI.Infrastructure;
using Serilog;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Runs the network diagnostic checks for the stored licence key when shown and lists each
    /// service with its state.
    /// </summary>
    public partial class NetworkDiagnosticView
    {
        public NetworkDiagnosticView()
        {
            InitializeComponent();
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler is async void, so no caller can catch an exception from it; failures are
            // logged and shown in the status text here instead.
            try
            {
                var licenceKey = IoC.Container.Resolve<IUserPreferenceStore>().GetLicenceModel().LicenceKey;
                var results = await IoC.Container.Resolve<INetworkDiagnosticService>().CheckNetworkStatusAsync(licenceKey);
                if (results == null)
                {
                    StatusText.Text = "Network diagnostics are not enabled.";
                    return;
                }

                ResultsList.ItemsSource = results;
                StatusText.Text = "Service status:";
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[NetworkDiagnosticView][OnLoaded] Network diagnostics failed");
                StatusText.Text = "Network diagnostics failed: " + ex.Message;
            }
        }
    }
}
