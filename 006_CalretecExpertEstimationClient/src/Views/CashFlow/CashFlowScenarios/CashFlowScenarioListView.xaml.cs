using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// The cash flow scenarios, one row each.
    /// </summary>
    public partial class CashFlowScenarioListView : UserControl
    {
        public CashFlowScenarioListView() => InitializeComponent();
    }
}
