using System.Linq;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredCosts;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// The advanced/deferred costs page of the scenario options: the dated amounts with their
    /// running totals and the balance warning. The grid's selection is handed to the view model.
    /// </summary>
    public partial class ScenarioAdvancedDeferredCostsOptionsView : UserControl
    {
        public ScenarioAdvancedDeferredCostsOptionsView()
        {
            InitializeComponent();
        }

        private void AdvancedDeferredCostsGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ScenarioAdvancedDeferredCostsOptionsViewModel viewModel)
            {
                viewModel.SelectedAdvancedDeferredCosts.ReplaceWith(AdvancedDeferredCostsGrid.SelectedItems.OfType<AdvancedDeferredCostItemViewModel>().ToArray());
                viewModel.SelectedAdvancedDeferredCostsChanged();
            }
        }
    }
}
