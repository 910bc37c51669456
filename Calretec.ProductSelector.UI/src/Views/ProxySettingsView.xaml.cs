/*
 * Copies the password box text into the view model on every change, because PasswordBox.Password
 * is not a bindable dependency property.
 */
using Calretec.ProductSelector.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ProductSelector.UI.Views
{
    /// <summary>
    /// Interaction logic for ProxySettingsView.xaml
    /// </summary>
    public partial class ProxySettingsView : UserControl
    {
        public ProxySettingsView()
        {
            InitializeComponent();

            Password.PasswordChanged += delegate
                {
                    var context = DataContext as ProxySettingsViewModel;

                    // The handler does nothing when DataContext is not a ProxySettingsViewModel,
                    // for example before it has been assigned.
                    if (context != null)
                    {
                        context.Password = Password.Password;
                    }
                };
        }
    }
}
