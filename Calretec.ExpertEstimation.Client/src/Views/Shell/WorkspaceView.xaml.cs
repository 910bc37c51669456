using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.Shell
{
    /// <summary>
    /// The tabs of the workspace, one per open screen.
    /// </summary>
    public partial class WorkspaceView : UserControl
    {
        public WorkspaceView()
        {
            InitializeComponent();
        }
    }
}
