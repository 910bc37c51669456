using System;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    /// <summary>
    /// Sort rules of the resource explorer's category tree: the root folder stays on top, folders
    /// named after a resource type keep the resource type order (Labour, Material, ...), and any
    /// other folders sort by name.
    /// </summary>
    public static class ResourceHelper
    {
        public static void SortResourceCategories(TreeListCustomColumnSortEventArgs e)
        {
            var n1 = (e.Node1 as TreeListNode)?.Content as FolderItemViewModel;
            var n2 = (e.Node2 as TreeListNode)?.Content as FolderItemViewModel;

            // Rows that are not folders keep the grid's default comparison.
            if (n1 == null || n2 == null)
            {
                return;
            }

            if (n1.IsRootElement() || n2.IsRootElement())
            {
                e.Result = n1.IsRootElement() == n2.IsRootElement() ? 0 : n1.IsRootElement() ? -1 : 1;
            }
            else if (TryGetResourceType(n1, out var type1) && TryGetResourceType(n2, out var type2))
            {
                e.Result = ((int)type1).CompareTo((int)type2);
            }
            else
            {
                e.Result = string.Compare(n1.Name, n2.Name, StringComparison.CurrentCulture);
            }

            e.Handled = true;
        }

        private static bool TryGetResourceType(FolderItemViewModel folder, out ResourceType type)
        {
            type = ResourceType.Other;
            if (folder.Name == ClientInfrastructure.ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle)
            {
                return true;
            }

            return Enum.TryParse(folder.Name, out type);
        }
    }
}
