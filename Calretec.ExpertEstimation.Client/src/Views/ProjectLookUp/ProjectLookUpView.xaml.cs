using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ProjectLookUp
{
    /// <summary>
    /// The project lookup: a drop-down of the server's projects and folders.
    /// </summary>
    public partial class ProjectLookUpView : UserControl
    {
        public ProjectLookUpView()
        {
            InitializeComponent();
        }
    }
}
