/*
 * Code-behind for a search view that shows resources in a grid and a tree list. It puts the caret
 * in the search field when it is built and again when a focus message arrives through the IHandle
 * interfaces. Enter in the grid and a double-click take the same path: the view model turns the
 * input into a sequence of results, which Caliburn.Micro then runs as a coroutine. Tree-list
 * expand, collapse and focus calls pass straight through to the TreeList control, and custom
 * column sorting goes to a shared helper.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Caliburn.Micro;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.ResourceSearch
{
    public partial class ResourceSearchView : UserControl, IHaveAGrid, IHaveATreeList, IHandle<ResourceSearchGetFirstItemClientRequest>, IHandle<ResourceSearchFocusSearchFieldClientMessage>
    {
        public ResourceSearchView()
        {
            this.InitializeComponent();

            // This has to come after InitializeComponent, because the SearchField control exists
            // only once the XAML has been loaded.
            this.FocusAndSelect();
        }

        /// <summary>
        /// Satisfies IHaveAGrid, so callers can reach the grid without knowing the XAML name
        /// ResourcesGrid.
        /// </summary>
        public Calretec.ExpertEstimation.ClientInfrastructure.Controls.ZoomableGridControl Grid => this.ResourcesGrid;

        public void TreeList_OnCustomColumnSort(object sender, TreeListCustomColumnSortEventArgs e)
        {
            // The helper receives the event arguments and decides the category order.
            ResourceSearchFolderHelper.SortResourceCategories(e);
        }

        /// <summary>
        /// This is null until DataContext holds a ResourceSearchViewModel, so every handler reaches
        /// it with ?. and does nothing while it is missing.
        /// </summary>
        private Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch.ResourceSearchViewModel ViewModel => DataContext as Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch.ResourceSearchViewModel;

        /// <summary>
        /// Escape cancels and F6 goes back to the search field, wherever the focus is.
        /// </summary>
        private void ThisView_OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) => ViewModel?.HandleKeyPressed(e);

        private void ResourcesGrid_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter is passed on, and it is treated like a double-click; all other keys are
            // left to the grid.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                ResourcesGrid_OnEnterOrDoubleClick(sender, e);
            }
        }

        private void ResourcesGrid_OnEnterOrDoubleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The result is null when there is no view model or when the view model returns
            // nothing, and in that case no coroutine is started.
            var results = ViewModel?.GridEnterPressedOrDoubleClick(e);
            if (results != null)
            {
                // BeginExecute walks the enumerator and runs each result in turn.
                Caliburn.Micro.Coroutine.BeginExecute(results.GetEnumerator());
            }
        }

        public void FocusAndSelect()
        {
            this.SearchField.Focus();
            this.SearchField.SelectAll();
        }

        public void Handle(ResourceSearchGetFirstItemClientRequest request)
        {
            // IsHandled tells the sender that a view answered. Item is the row at handle 0 of the
            // grid.
            request.IsHandled = true;
            request.Item = Grid.GetRow(0);
        }

        public void Handle(ResourceSearchFocusSearchFieldClientMessage message)
        {
            FocusAndSelect();
        }

        /// <summary>
        /// This and the three methods below only forward their argument to the TreeList control.
        /// </summary>
        public void CollapseRootNode(bool collapseAll)
        {
            this.TreeList.CollapseRootNode(collapseAll);
        }

        public void ExpandRootNode(bool expandAll)
        {
            this.TreeList.ExpandRootNode(expandAll);
        }

        public void ExpandNodeFor(object expandModel)
        {
            this.TreeList.ExpandNodeFor(expandModel);
        }

        public void FocusNode(object model)
        {
            this.TreeList.FocusNode(model);
        }
    }
}
