using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ConflictResolution.Resource
{
    /// <summary>
    /// A conflict resolution tab: the number of clashes of each section.
    /// </summary>
    public partial class OverviewView : UserControl
    {
        public OverviewView()
        {
            InitializeComponent();
        }
    }
}
