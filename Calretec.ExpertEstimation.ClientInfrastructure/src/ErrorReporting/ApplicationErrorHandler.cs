using System.Windows;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting
{
    /// <summary>
    /// The last stop for errors nobody else handled: they are logged (with the installation id and
    /// what was being done) and shown to the user in an error dialog.
    /// </summary>
    public static class ApplicationErrorHandler
    {
        /// <summary>
        /// Identifies this installation in the log, so reports from one site can be told apart.
        /// </summary>
        public static string InstallationId { get; set; }

        /// <summary>The context parts are shown one per line.</summary>
        public static void HandleErrorWithDialog(Exception exception, string[] errorContext) =>
            HandleErrorWithDialog(exception, errorContext == null || errorContext.Length == 0 ? null : string.Join(Environment.NewLine, errorContext));

        public static void HandleErrorWithDialog(Exception exception, string errorContext = null)
        {
            if (exception == null) return;

            Log.Error(exception, "Unhandled error (installation {InstallationId}) while {ErrorContext}",
                InstallationId ?? "unknown", errorContext ?? "running");

            var text = string.IsNullOrEmpty(errorContext)
                ? exception.Message
                : errorContext + Environment.NewLine + Environment.NewLine + exception.Message;

            // Without a running WPF application (e.g. a service host or a test) there is nobody to
            // show a dialog to; the log entry stands.
            var application = Application.Current;
            if (application == null) return;

            application.Dispatcher.Invoke(() =>
                MessageBox.Show(text, "Expert Estimation - Error", MessageBoxButton.OK, MessageBoxImage.Error));
        }
    }
}
