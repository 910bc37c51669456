using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Views
{
    /// <summary>
    /// Runs the client loading work off the UI thread once the window is shown, shows its progress,
    /// and closes itself when the work ends. The window cannot be closed while the work runs.
    /// </summary>
    public partial class ClientLoadingProgressView : Window
    {
        private readonly Action<ClientLoadingProgressView> _load;
        private bool _loading;

        public ClientLoadingProgressView(Action<ClientLoadingProgressView> load)
        {
            _load = load ?? throw new ArgumentNullException(nameof(load));
            InitializeComponent();
            ContentRendered += OnContentRendered;
        }

        public void SetProgress(double percent, string message)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Progress.Value = Math.Max(0, Math.Min(100, percent));
                StatusText.Text = message ?? string.Empty;
            }));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = _loading;
            base.OnClosing(e);
        }

        private async void OnContentRendered(object sender, EventArgs e)
        {
            ContentRendered -= OnContentRendered;
            _loading = true;
            try
            {
                await Task.Run(() => _load(this));
            }
            catch (Exception exception)
            {
                Log.Error(exception, "Loading the client failed.");
                ExpertEstimationShell.ShowErrorDialog("Loading the client failed: " + exception.Message + ".");
            }
            finally
            {
                _loading = false;
            }

            Close();
        }
    }
}
