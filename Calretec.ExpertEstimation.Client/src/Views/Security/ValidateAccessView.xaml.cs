using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.Security;

namespace Calretec.ExpertEstimation.Client.Views.Security
{
    public partial class ValidateAccessView : UserControl
    {
        public ValidateAccessView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox can't be bound, so each entered password is handed to its project's model.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox passwordBox && passwordBox.DataContext is ProjectAccessModel model)
            {
                model.Password = passwordBox.Password;
            }
        }
    }
}
