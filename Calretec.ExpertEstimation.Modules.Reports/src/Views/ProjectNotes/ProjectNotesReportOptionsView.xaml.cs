/*
 * Code-behind for a WPF user control whose layout and behaviour come only from its XAML markup.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.ProjectNotes
{
    /// <summary>
    /// Interaction logic for ProjectNotesReportOptionsView.xaml
    /// </summary>
    public partial class ProjectNotesReportOptionsView : UserControl
    {
        public ProjectNotesReportOptionsView()
        {
            // Loads the XAML, creating its elements.
            InitializeComponent();
        }
    }
}
