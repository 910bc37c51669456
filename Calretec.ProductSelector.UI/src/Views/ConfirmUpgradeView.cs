/*
 * Modal upgrade confirmation owned by the main window; Yes closes it with a true DialogResult, and
 * the do-not-show-again box writes its state to user preferences at once.
 */
using System.Windows;
using Autofac;
using DevExpress.Xpf.Core;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ConfirmUpgradeView.xaml
    /// </summary>
    public partial class ConfirmUpgradeView : ThemedWindow
    {
        public ConfirmUpgradeView(string version)
        {
            InitializeComponent();
            Title = "Confirm Upgrade to " + version;
            Owner = Application.Current.MainWindow;
        }
        private void YesButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void DoNotShowAgainChanged(object sender, RoutedEventArgs e)
        {
            var store = IoC.Container.Resolve<IUserPreferenceStore>();
            var preferenceModel = store.GetModel();
            // An indeterminate checkbox counts as unchecked; the preference is saved on every
            // change, whether or not Yes is pressed.
            preferenceModel.SuppressUpgradeWarning = ((System.Windows.Controls.CheckBox)e.Source).IsChecked ?? false;
            store.Save();
        }
    }
}
