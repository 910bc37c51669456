using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Client.Views.Manage.ProjectSavePoints
{
    /// <summary>
    /// The confirmation before save points are removed: the view model has no OK or Cancel of its
    /// own, so the buttons close it with its dialog result (true removes, false keeps them).
    /// </summary>
    public partial class RemoveProjectSavePointsView : UserControl
    {
        public RemoveProjectSavePointsView()
        {
            InitializeComponent();
        }

        private void RemoveClick(object sender, RoutedEventArgs e) => (DataContext as RemoveProjectSavePointsViewModel)?.TryClose(true);

        private void CancelClick(object sender, RoutedEventArgs e) => (DataContext as RemoveProjectSavePointsViewModel)?.TryClose(false);
    }
}
