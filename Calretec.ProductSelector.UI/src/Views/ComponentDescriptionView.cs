/*
 * Code-behind for a component's description panel: hyperlinks open their URL through ProcessUtils,
 * and the install and upgrade split buttons each open a popup grid of versions when their
 * right-hand drop-down strip is pressed. Each popup has a flag mirroring its open state, kept in
 * step by the popup's Closed handler. Double-clicking a version row asks the
 * ComponentDescriptionViewModel to switch to it and closes that popup once the change completes.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using Calretec.ProductSelector.UI.ViewModels;
using Serilog;
using DevExpress.Xpf.Core;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ComponentDescriptionView.xaml
    /// </summary>
    public partial class ComponentDescriptionView
    {
        public ComponentDescriptionView()
        {
            InitializeComponent();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Hyperlink navigation))
            {
                return;
            }

            // Links with no address or a blank one are ignored rather than opened.
            if (navigation.NavigateUri == null || string.IsNullOrWhiteSpace(navigation.NavigateUri.ToString()))
            {
                return;
            }
            // A failure to open the link is logged and reported in a message box instead of
            // propagating out of the click handler.
            try
            {
                ProcessUtils.OpenUrl(navigation.NavigateUri.ToString());
            }
            catch (Exception ex)
            {
                var dxMessage = $"Could not find release notes url - {navigation.NavigateUri}";
                Log.Logger.Error(ex, $"[ComponentDescriptionView][Hyperlink_Click] Could not find release notes url - {navigation.NavigateUri}.");
                DXMessageBox.Show(dxMessage, "Release Notes", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region Change install version

        private bool _isInstallVersionsGridOpen;

        private void InstallSplitButtonOnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var pos = e.GetPosition(InstallSplitButton);
            // Only presses inside the last DropDownButtonWidth pixels count as the arrow: with
            // ActualWidth 150, an X of 110 or more toggles the popup, and a smaller X leaves the
            // press to the button.
            if (pos.X >= (InstallSplitButton.ActualWidth - DropDownButtonWidth))
            {
                _isInstallVersionsGridOpen = !_isInstallVersionsGridOpen;

                PopupInstallVersionGridContainer.IsOpen = _isInstallVersionsGridOpen;
                // Handling the preview event keeps the press from reaching the button, so an arrow
                // press does not also act as a normal button press.
                e.Handled = true;
            }
        }

        private void PopupInstallVersionGridContainerOnClosed(object sender, EventArgs e)
        {
            // Resetting the flag on any close makes the next arrow press open the popup rather
            // than toggle it to closed.
            _isInstallVersionsGridOpen = false;
        }

        private void InstallVersionGridOnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The task is discarded, so any exception it throws is not observed here.
            _ = ChangeInstallVersionAsync();
        }

        private async Task ChangeInstallVersionAsync()
        {
            // A double-click with no version row selected does nothing; the popup stays open until
            // the version change finishes.
            if (InstallVersionGrid.SelectedItem is ComponentVersion selectedVersion)
            {
                await ((ComponentDescriptionViewModel)DataContext).ChangeVersionAsync(selectedVersion);
                _isInstallVersionsGridOpen = false;
                PopupInstallVersionGridContainer.IsOpen = _isInstallVersionsGridOpen;
            }
        }
        #endregion
        
        #region Change upgrade version

        private bool _isUpgradeVersionsGridOpen;
        /// <summary>
        /// Shared by both split buttons as the width of their drop-down strip.
        /// </summary>
        private const int DropDownButtonWidth = 40;

        private void UpgradeSplitButtonOnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var pos = e.GetPosition(UpgradeSplitButton);
            if (pos.X >= (UpgradeSplitButton.ActualWidth - DropDownButtonWidth))
            {
                _isUpgradeVersionsGridOpen = !_isUpgradeVersionsGridOpen;

                PopupUpgradeVersionGridContainer.IsOpen = _isUpgradeVersionsGridOpen;
                e.Handled = true;
            }
        }

        private void PopupUpgradeVersionGridContainerOnClosed(object sender, EventArgs e)
        {
            _isUpgradeVersionsGridOpen = false;
        }

        private void UpgradeVersionGridOnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _ = ChangeUpgradeVersionAsync();
        }

        private async Task ChangeUpgradeVersionAsync()
        {
            if (UpgradeVersionGrid.SelectedItem is ComponentVersion selectedVersion)
            {
                await ((ComponentDescriptionViewModel)DataContext).ChangeVersionAsync(selectedVersion);
                _isUpgradeVersionsGridOpen = false;
                PopupUpgradeVersionGridContainer.IsOpen = _isUpgradeVersionsGridOpen;
            }
        }
        #endregion
    }
}
