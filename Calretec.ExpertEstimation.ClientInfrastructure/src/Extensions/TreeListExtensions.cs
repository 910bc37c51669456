/*
 * Extension methods that expand, collapse or focus nodes in a DevExpress TreeListView. Every
 * method does its work inside Execute.OnUIThread, so it may be called from any thread. Nodes are
 * found by visible index or by their bound content, and a lookup that finds nothing is skipped
 * quietly.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class TreeListExtensions
    {
        /// <summary>
        /// A new int[1] holds a single zero, so this expands only the node at visible index 0.
        /// </summary>
        public static void ExpandRootNode(this TreeListView treeList, bool expandAll)
        {
            treeList.ExpandRootNode(new int[1], expandAll);
        }

        /// <summary>
        /// The indexes are visible row positions, read one at a time as the loop runs. Expanding an
        /// earlier node can shift what later indexes point to.
        /// </summary>
        public static void ExpandRootNode(this TreeListView treeList, int[] indexes, bool expandAll)
        {
            Execute.OnUIThread(
                () =>
                {
                    foreach (var index in indexes)
                    {
                        var root = treeList.GetNodeByVisibleIndex(index);

                        // An index with no visible node, such as one past the last row, is
                        // skipped.
                        if (root == null)
                        {
                            continue;
                        }

                        // ExpandAll opens the node's whole subtree, while ExpandNode opens just
                        // that one level.
                        if (expandAll)
                        {
                            root.ExpandAll();
                        }
                        else
                        {
                            treeList.ExpandNode(root.RowHandle);
                        }
                    }
                });
        }

        /// <summary>
        /// Acts only on the node at visible index 0. An empty tree does nothing, and collapseAll
        /// decides whether the whole subtree closes or only that node.
        /// </summary>
        public static void CollapseRootNode(this TreeListView treeList, bool collapseAll)
        {
            Execute.OnUIThread(
                () =>
                {
                    var root = treeList.GetNodeByVisibleIndex(0);

                    if (root == null)
                    {
                        return;
                    }

                    if (collapseAll)
                    {
                        root.CollapseAll();
                    }
                    else
                    {
                        treeList.CollapseNode(root.RowHandle);
                    }
                });
        }

        /// <summary>
        /// Finds the node bound to expandModel and expands only that node. A model not shown in the
        /// tree does nothing.
        /// </summary>
        public static void ExpandNodeFor(this TreeListView treeList, object expandModel)
        {
            Execute.OnUIThread(
                () =>
                {
                    var nodeToExpand = treeList.GetNodeByContent(expandModel);

                    if (nodeToExpand != null)
                    {
                        treeList.ExpandNode(nodeToExpand.RowHandle);
                    }
                });
        }

        /// <summary>
        /// Sets CurrentItem on the tree's data control to the given model, which moves focus to
        /// that row.
        /// </summary>
        public static void FocusNode(this TreeListView treeList, object model)
        {
            Execute.OnUIThread(
                () =>
                {
                    treeList.DataControl.CurrentItem = model;
                });
        }
    }
}
