/*
 * Scoped request answered with a FrameworkElement, optionally narrowed by view model type. Two
 * helpers then look inside the returned view for a grid of a particular view class without
 * throwing.
 */
using System;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetViewClientRequest : ScopedClientRequestBase
    {
        public GetViewClientRequest(Guid scopeId, Type viewModelType = null) : base(scopeId)
        {
            ViewModelType = viewModelType;
        }

        public FrameworkElement View { get; set; }

        public Type ViewModelType { get; }

        /// <summary>
        /// Succeeds only when View implements IHaveAGrid and its Grid.View is a TableViewEx. A null
        /// View fails the first check.
        /// </summary>
        public bool TryGetTableView(out TableViewEx tableView)
        {
            // Reads Grid.View directly, so a view with a null Grid throws here.
            if (View is IHaveAGrid gridView)
            {
                if (gridView.Grid.View is TableViewEx grid)
                {
                    tableView = grid;
                    return true;
                }
            }
            tableView = null;
            return false;
        }

        /// <summary>
        /// Same checks as TryGetTableView, but for TreeListViewEx. A table view returns false here.
        /// </summary>
        public bool TryGetTreeListView(out TreeListViewEx treeList)
        {
            if (View is IHaveAGrid gridView)
            {
                if (gridView.Grid.View is TreeListViewEx grid)
                {
                    treeList = grid;
                    return true;
                }
            }
            treeList = null;
            return false;
        }
    }
}
