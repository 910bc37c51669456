using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.ProjectAnalysis;

/// <summary>
/// The view of ProjectAnalysisGroupingCustomisationViewModel, shown in the project analysis report's
/// options: Caliburn.Micro binds the grouping levels (Items, SelectedItem) by name.
/// </summary>
public partial class ProjectAnalysisGroupingCustomisationView : UserControl
{
    public ProjectAnalysisGroupingCustomisationView()
    {
        InitializeComponent();
    }
}
