/*
 * Code-behind for the modal go-to-line dialog. It puts focus in the line-number box on load, lets
 * the Down arrow move focus to the first row of the duplicate-item grid, and on a row double-click
 * picks the matching item in the view model and runs its go-to command.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.GoToLine;

namespace Calretec.ExpertEstimation.Client.Views.GoToLine
{
    public partial class GoToLineModalView
    {
        public GoToLineModalView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LineNumberToGoTo.Focus();
        }

        private void LineNumberToGoToPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                ReplacementTableView.Focus();
                ReplacementTableView.FocusedRowHandle = 0;
                DuplicatedGridControl.SelectItem(0);
                // Marking the key handled stops the text box from also acting on Down.
                e.Handled = true;
            }
        }

        private void ReplacementTableViewRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            var viewModel =  DataContext as GoToLineModalViewModel;

            if (viewModel == null)
            {
                return;
            }

            if (!viewModel.CanGoTo)
            {
                return;
            }

            // The row handle is used as an index into DuplicatedItems; ElementAtOrDefault returns
            // null for a handle outside the list, such as a negative one, instead of throwing.
            viewModel.SelectedDuplicatedItem = viewModel.DuplicatedItems.ElementAtOrDefault(e.HitInfo.RowHandle);
            viewModel.GoTo().Execute(null);
        }
    }
}
