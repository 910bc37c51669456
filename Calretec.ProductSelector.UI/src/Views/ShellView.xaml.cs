/*
 * Code-behind for the main shell window. It restores the saved window placement once the native
 * window exists and saves the placement when closing. It also blocks switching tabs while the
 * installation view model reports work in progress. The placement is handled by WindowLocation,
 * and the progress flag is read from the ShellViewModel set as DataContext.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

using Calretec.ProductSelector.UI.Controls.WindowLayout;
using Calretec.ProductSelector.UI.ViewModels;
using System.ComponentModel;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : ThemedWindow
    {

        public ShellView()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // OnSourceInitialized runs after the window handle is created and before the window is
            // first shown, so the placement can be applied then; Activate brings the window to the
            // foreground.
            WindowLocation.LoadWindowPlacement(this);
            Activate();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            WindowLocation.SaveWindowPlacement(this);
        }

        private void TabControlOnSelectionChanging(object sender, TabControlSelectionChangingEventArgs e)
        {
            if (((ShellViewModel)DataContext).InstallationViewModel.IsInProgress)
            {
                // Cancelling the change keeps the current tab selected for as long as an
                // installation is running.
                e.Cancel = true;
            }
        }
    }
}
