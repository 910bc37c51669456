using System;
using System.Linq;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredIncome;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// The advanced/deferred income page of the scenario options: the processing method, the dated
    /// amounts (a value or a percentage of the contract value) with their running totals and the
    /// balance warning. The grid's selection is handed to the view model.
    /// </summary>
    public partial class ScenarioAdvancedDeferredIncomeOptionsView : UserControl
    {
        public ScenarioAdvancedDeferredIncomeOptionsView()
        {
            InitializeComponent();
            ProcessingMethods.ItemsSource = Enum.GetValues(typeof(AdvancedDeferredIncomeProcessingMethod));
            CalculationMethodColumn.ItemsSource = Enum.GetValues(typeof(AdvancedDeferredIncomeCalculationMethodEnum));
        }

        /// <summary>
        /// The screen says which of a row's fields its calculation method lets be typed (a column
        /// is known by its binding's path).
        /// </summary>
        private void AdvancedDeferredIncomeGrid_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e) =>
            (DataContext as ScenarioAdvancedDeferredIncomeOptionsViewModel)?.BeginningEdit(e);

        private void AdvancedDeferredIncomeGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ScenarioAdvancedDeferredIncomeOptionsViewModel viewModel)
            {
                viewModel.SelectedAdvancedDeferredIncome.ReplaceWith(AdvancedDeferredIncomeGrid.SelectedItems.OfType<AdvancedDeferredIncomeItemViewModel>().ToArray());
                viewModel.SetCurrentAdvancedDeferredIncome(AdvancedDeferredIncomeGrid.SelectedItem as AdvancedDeferredIncomeItemViewModel);
                viewModel.SelectedAdvancedDeferredIncomeChanged();
            }
        }
    }
}
