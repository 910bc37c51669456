/*
 * Loads its XAML and, the first time the control is loaded, moves keyboard focus to the projects
 * combo box.
 */
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    public partial class UpdateResourcesView : UserControl
    {
        public UpdateResourcesView()
        {
            InitializeComponent();

            Loaded += UpdateResourcesViewLoaded;
        }

        private void UpdateResourcesViewLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is put back into the visual tree, so
            // unsubscribing here means focus is moved only on the first load.
            Loaded -= UpdateResourcesViewLoaded;

            ProjectsComboBox.Focus();
        }
    }
}
