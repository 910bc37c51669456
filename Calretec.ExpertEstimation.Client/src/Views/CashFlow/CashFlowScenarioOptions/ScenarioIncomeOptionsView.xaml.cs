using System;
using System.Linq;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Views.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// The income page of the scenario options: income delay, claim frequency and the custom
    /// progress claim dates. The grid's selection is handed to the view model.
    /// </summary>
    public partial class ScenarioIncomeOptionsView : UserControl
    {
        public ScenarioIncomeOptionsView()
        {
            InitializeComponent();
            ProgressClaimFrequencies.ItemsSource = Enum.GetValues(typeof(CashFlowScenarioProgressClaimFrequency));
        }

        private void ProgressClaimDatesGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ScenarioIncomeOptionsViewModel viewModel)
            {
                viewModel.SelectedProgressClaimDates.ReplaceWith(ProgressClaimDatesGrid.SelectedItems.OfType<ProgressClaimDateModel>().ToArray());
                viewModel.SelectedProgressClaimDatesChanged();
            }
        }
    }
}
