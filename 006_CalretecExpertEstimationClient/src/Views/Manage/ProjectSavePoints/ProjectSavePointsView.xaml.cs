using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Manage.ProjectSavePoints
{
    /// <summary>
    /// The project's save points, one row each.
    /// </summary>
    public partial class ProjectSavePointsView : UserControl
    {
        public ProjectSavePointsView() => InitializeComponent();
    }
}
