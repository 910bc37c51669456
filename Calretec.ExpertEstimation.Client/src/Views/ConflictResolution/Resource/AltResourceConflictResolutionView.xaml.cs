using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.Resource
{
    /// <summary>
    /// The conflict resolution popup of the pastes whose view models show this view ([UseView]):
    /// one tab per resolution page, Update and Cancel.
    /// </summary>
    public partial class AltResourceConflictResolutionView : UserControl
    {
        public AltResourceConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
