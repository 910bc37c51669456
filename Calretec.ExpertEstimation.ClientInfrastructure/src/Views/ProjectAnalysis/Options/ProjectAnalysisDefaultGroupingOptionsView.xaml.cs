/*
 * WPF user control code-behind; the constructor only builds the visual tree declared in XAML.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.ProjectAnalysis.Options;

public partial class ProjectAnalysisDefaultGroupingOptionsView : UserControl
{
    public ProjectAnalysisDefaultGroupingOptionsView()
    {
        InitializeComponent();
    }
}
