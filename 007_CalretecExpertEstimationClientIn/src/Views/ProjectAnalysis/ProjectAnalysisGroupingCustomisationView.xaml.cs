using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.ProjectAnalysis;

/// <summary>
/// The grouping levels of the project analysis report's options; the grid's selection is the view
/// model's SelectedItem (x:Name Items).
/// </summary>
public partial class ProjectAnalysisGroupingCustomisationView : UserControl
{
    public ProjectAnalysisGroupingCustomisationView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Runs the view model's GridDoubleClick steps (the options dialog of the selected level).
    /// </summary>
    private void ItemsDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is ProjectAnalysisGroupingCustomisationViewModel viewModel)
        {
            Coroutine.BeginExecute(viewModel.GridDoubleClick().GetEnumerator());
        }
    }
}
