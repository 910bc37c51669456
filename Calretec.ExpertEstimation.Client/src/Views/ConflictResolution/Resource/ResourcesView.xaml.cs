using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.Resource
{
    /// <summary>
    /// A conflict resolution tab: a decision for each clash, with its differences.
    /// </summary>
    public partial class ResourcesView : UserControl
    {
        public ResourcesView()
        {
            InitializeComponent();
        }
    }
}
