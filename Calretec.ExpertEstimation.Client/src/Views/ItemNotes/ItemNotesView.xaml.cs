/*
 * Forwards editor and grid events from this view to its ItemNotesViewModel, which it finds through
 * DataContext. Content changes and ended cell edits return result sequences that the view starts
 * as Caliburn.Micro coroutines. If DataContext is not that view model, each handler does nothing.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ItemNotes
{
    /// <summary>
    /// Interaction logic for ItemNotesView.xaml
    /// </summary>
    public partial class ItemNotesView : UserControl
    {
        /// <summary>
        /// The toolbar items, the notes list and the editor are declared in the XAML.
        /// </summary>
        public ItemNotesView()
        {
            InitializeComponent();
        }

        private void ItemNote_OnContentChanged(object sender, System.EventArgs e)
        {
            // The null-conditional gives null both when DataContext is another type and when the
            // view model returns null.
            var results = (DataContext as Calretec.ExpertEstimation.Client.ViewModels.ItemNotes.ItemNotesViewModel)?.RtfContentChanged(e);
            if (results != null)
            {
                // BeginExecute starts the sequence without waiting, so the handler returns before
                // the results finish.
                Caliburn.Micro.Coroutine.BeginExecute(results.GetEnumerator());
            }
        }

        /// <summary>
        /// The event args are passed on unchanged, so the view model can act on the editor before
        /// it shows.
        /// </summary>
        private void ItemNotesTable_OnShowingEditor(object sender, DevExpress.Xpf.Grid.ShowingEditorEventArgs e) =>
            (DataContext as Calretec.ExpertEstimation.Client.ViewModels.ItemNotes.ItemNotesViewModel)?.BeginningEdit(e);

        private void ItemNotesTable_OnHiddenEditor(object sender, DevExpress.Xpf.Grid.EditorEventArgs e)
        {
            var results = (DataContext as Calretec.ExpertEstimation.Client.ViewModels.ItemNotes.ItemNotesViewModel)?.CellEditEnded(e);
            if (results != null)
            {
                Caliburn.Micro.Coroutine.BeginExecute(results.GetEnumerator());
            }
        }
    }
}
