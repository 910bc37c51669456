/*
 * Asks for an online or offline installation and passes the choice to the callback given at
 * construction, then closes; closing the window without pressing either button never calls it.
 */
using System;
using DevExpress.Xpf.Core;
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for InstallTypeDialog.xaml
    /// </summary>
    public partial class InstallTypeDialog : DXWindow
    {
        private readonly Action<InstallationType> _result;

        public InstallTypeDialog(Action<InstallationType> result)
        {
            _result = result;
            InitializeComponent();
            // Handlers are attached after InitializeComponent, which creates the buttons.
            OnlineButton.Click += Online_Click;
            OfflineButton.Click += Offline_Click;
        }

        private void Offline_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _result.Invoke(InstallationType.Offline);
            Close();
        }


        private void Online_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _result.Invoke(InstallationType.Online);
            Close();
        }
    }
}
