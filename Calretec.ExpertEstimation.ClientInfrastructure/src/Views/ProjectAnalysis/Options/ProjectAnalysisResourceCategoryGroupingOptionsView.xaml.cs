/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Views.ProjectAnalysis.Options
{
    /// <summary>
    /// Interaction logic for ProjectAnalysisResourceCategoryGroupingOptionsView.xaml
    /// </summary>
    public partial class ProjectAnalysisResourceCategoryGroupingOptionsView : UserControl
    {
        public ProjectAnalysisResourceCategoryGroupingOptionsView()
        {
            // Creates and wires the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
