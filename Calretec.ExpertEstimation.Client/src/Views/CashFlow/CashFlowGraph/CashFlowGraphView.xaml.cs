using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowGraph
{
    /// <summary>
    /// The cash flow results of the active scenario, one row per period, under the lines of the
    /// chosen options.
    /// </summary>
    public partial class CashFlowGraphView : UserControl
    {
        public CashFlowGraphView() => InitializeComponent();
    }
}
