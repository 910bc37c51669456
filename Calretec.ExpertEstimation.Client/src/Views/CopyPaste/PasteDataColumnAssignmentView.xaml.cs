using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Views.CopyPaste
{
    /// <summary>
    /// The column assignment dialog of multi-column pastes and syncs: a field choice above each
    /// pasted column and a tick box before each pasted row.
    /// </summary>
    public partial class PasteDataColumnAssignmentView : UserControl
    {
        public PasteDataColumnAssignmentView()
        {
            InitializeComponent();
        }

        private void ContinueClick(object sender, RoutedEventArgs e)
        {
            (DataContext as PasteDataColumnAssignmentViewModel)?.Continue();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            (DataContext as PasteDataColumnAssignmentViewModel)?.Cancel();
        }
    }
}
