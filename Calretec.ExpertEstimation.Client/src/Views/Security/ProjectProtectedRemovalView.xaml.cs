using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.Security;

namespace Calretec.ExpertEstimation.Client.Views.Security
{
    public partial class ProjectProtectedRemovalView : UserControl
    {
        public ProjectProtectedRemovalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox can't be bound, so the entered password is handed to the view model here.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is ProjectProtectedRemovalViewModel viewModel)
            {
                viewModel.ExistingPassword = ExistingPasswordBox.Password;
            }
        }
    }
}
