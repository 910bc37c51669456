using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CostEstimates
{
    /// <summary>
    /// The cost estimate's properties in the Properties pane: the selected lines' numbers and a
    /// single selected line's values (read only; the properties view model edits nothing).
    /// </summary>
    public partial class CostEstimatePropertiesView : UserControl
    {
        public CostEstimatePropertiesView()
        {
            InitializeComponent();
        }
    }
}
