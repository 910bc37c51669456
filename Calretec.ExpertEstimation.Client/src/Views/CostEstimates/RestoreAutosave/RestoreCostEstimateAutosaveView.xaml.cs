/*
 * Code-behind for the autosave restore view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CostEstimates.RestoreAutosave
{
    public partial class RestoreCostEstimateAutosaveView : UserControl
    {
        public RestoreCostEstimateAutosaveView()
        {
            InitializeComponent();
        }
    }
}
