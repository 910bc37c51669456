using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ProjectNotes
{
    /// <summary>
    /// The project's item notes, one row each.
    /// </summary>
    public partial class ProjectItemNotesView : UserControl
    {
        public ProjectItemNotesView() => InitializeComponent();
    }
}
