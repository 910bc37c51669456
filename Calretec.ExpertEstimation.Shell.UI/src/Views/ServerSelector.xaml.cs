/*
 * Wires the server selection dialog's buttons and window events to its view model. The saved
 * placement is restored at SourceInitialized, before the window is first shown, and it is saved
 * while Closing, so it is stored however the window closes. The server list first refreshes once
 * the content has rendered. The view model is disposed after Closed, so it must not be used once
 * the window has closed.
 */
using System;
using System.Windows;
using Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout;
using Calretec.ExpertEstimation.Shell.UI.ViewModels;

namespace Calretec.ExpertEstimation.Shell.UI.Views
{
    /// <summary>
    /// The server selection dialog. Its result is true once the view model accepts the connection;
    /// the window keeps its placement between runs.
    /// </summary>
    public partial class ServerSelector : Window
    {
        private readonly ServerSelectorViewModel _viewModel;

        public ServerSelector(ServerSelectorViewModel viewModel)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            DataContext = viewModel;
            InitializeComponent();

            SourceInitialized += (sender, args) => WindowLocation.LoadWindowPlacement(this);
            ContentRendered += (sender, args) => _viewModel.Refresh();
            Closing += (sender, args) => WindowLocation.SaveWindowPlacement(this);
            Closed += (sender, args) => _viewModel.Dispose();
        }

        private void OnRefreshClick(object sender, RoutedEventArgs e) => _viewModel.Refresh();

        private void OnAddClick(object sender, RoutedEventArgs e) => _viewModel.AddServer();

        private void OnRemoveClick(object sender, RoutedEventArgs e) => _viewModel.RemoveServer();

        private void OnShortcutClick(object sender, RoutedEventArgs e) => _viewModel.CreateDesktopShortcut();

        private void OnConnectClick(object sender, RoutedEventArgs e)
        {
            // A failed connection leaves the dialog open. On a window shown with ShowDialog,
            // setting DialogResult closes it and makes ShowDialog return true.
            if (_viewModel.Connect())
            {
                DialogResult = true;
            }
        }
    }
}
