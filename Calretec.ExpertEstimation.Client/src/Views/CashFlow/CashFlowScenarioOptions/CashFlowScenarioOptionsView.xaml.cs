using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// The options screen of a cash flow scenario: the sections, the page of the selected section
    /// and the save button.
    /// </summary>
    public partial class CashFlowScenarioOptionsView : UserControl
    {
        public CashFlowScenarioOptionsView()
        {
            InitializeComponent();
        }
    }
}
