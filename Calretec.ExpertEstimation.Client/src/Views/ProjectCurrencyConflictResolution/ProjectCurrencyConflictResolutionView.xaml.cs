/*
 * Code-behind for the project currency conflict resolution view; its constructor only loads the
 * XAML layout.
 */
using System.Windows.Controls;


namespace Calretec.ExpertEstimation.Client.Views.ProjectCurrencyConflictResolution
{
    public partial class ProjectCurrencyConflictResolutionView : UserControl
    {
        public ProjectCurrencyConflictResolutionView()
        {
            InitializeComponent();
        }
    }
}
