using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Manage.ProjectSavePoints
{
    /// <summary>
    /// The project's save points, one row each; its grid is the one the column chooser, filter and
    /// search actions open.
    /// </summary>
    public partial class ProjectSavePointsView : UserControl, IHaveAGrid
    {
        public ProjectSavePointsView() => InitializeComponent();

        public ZoomableGridControl Grid => ItemsGrid;
    }
}
