/*
 * Custom ordering for nodes in the resource search folder tree, driven by a tree list custom
 * column sort event. When both nodes hold the same content type and the Name column is sorted,
 * name rules order the folders. Afterwards, for IInheritingNodeModel content, folders go before
 * by-level nodes whatever the name rules set. Setting Handled makes the tree use e.Result, so
 * paths that return without it fall back to the default comparison.
 */
using System;
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid.TreeList;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.Views.ResourceSearch
{
    public static class ResourceSearchFolderHelper
    {
        public static void SortResourceCategories(TreeListCustomColumnSortEventArgs e)
        {
            var tlvNodeType = ((TreeListNodeBase)e.Node1).Content.GetType();
            var classificationNodeType = ((TreeListNodeBase)e.Node2).Content.GetType();

            //both items are same node type
            if (tlvNodeType == classificationNodeType && e.Column.FieldName == "Name")
            {
                SortResourceCategoriesByName(e);
            }

            //compared items are two different node types
            if (!(((TreeListNodeBase)e.Node1).Content is IInheritingNodeModel first)) return;
            if (!(((TreeListNodeBase)e.Node2).Content is IInheritingNodeModel second)) return;

            if (first.Type == InheritingNodeModelType.Folder && second.Type == InheritingNodeModelType.ByLevel)
            {
                e.Result = -1;
                e.Handled = true;
            }

            if (first.Type == InheritingNodeModelType.ByLevel && second.Type == InheritingNodeModelType.Folder)
            {
                e.Result = 1;
                e.Handled = true;
            }
        }

        private static void SortResourceCategoriesByName(TreeListCustomColumnSortEventArgs e)
        {
            var n2 = ((TreeListNodeBase)e.Node2).Content as ResourceSearchFolderViewModel;
            var n1 = ((TreeListNodeBase)e.Node1).Content as ResourceSearchFolderViewModel;

            if (n1 == null)
            {
                return;
            }

            //keep the 'all' node on top
            if (n1.ParentId == Guid.Empty && n1.Id == CommonConstants.ResourceSearchAllResourcesFolderId) //keep first
            {
                // Returning without Handled leaves the root all-resources folder to the default
                // comparison.
                return;
            }

            // A ThisProject n1, or a non-folder n2, gets -1, and a ThisProject n2 gets 1; other
            // pairs keep the incoming Result. The checks below are separate ifs, so they can
            // overwrite this.
            if (n1.IsProjectLevel)
            {
                if (n1.Name == CommonConstants.ThisProject || n2 == null) //keep first
                {
                    e.Result = -1;
                } else if (n2.Name == CommonConstants.ThisProject) //boot to bottom
                {
                    e.Result = 1;
                }
            } 
            if (n1.IsResourceTypeFolder)
            {
                // Resource type folders compare by the numeric value of the parsed ResourceType,
                // not alphabetically; a null n2 yields an empty name that fails parsing and
                // throws.
                if (!ParseResourceTypeFolderName(n1.Name, out var n1Value) ||
                    !ParseResourceTypeFolderName(n2?.Name ?? string.Empty, out var n2Value))
                {
                    throw new ExpertEstimationException("An unexpected resource type was found");
                }

                e.Result = ((int)n1Value).CompareTo((int)n2Value);
            }
            // Other folders sort by culture-aware name comparison, with a missing n2 treated as an
            // empty name.
            if (!n1.IsProjectLevel && !n1.IsResourceTypeFolder)
            {
                //these are default alpha sort rules
                e.Result = string.Compare(n1.Name, n2?.Name ?? string.Empty, StringComparison.CurrentCulture); 
            }
        
            // Handled is set on every path that reaches here, even when the project-level branch
            // left Result unchanged.
            e.Handled = true;
        }

        private static bool ParseResourceTypeFolderName(string folderValue, out ResourceType type)
        {
            type = 0;
            // Tries the enum member name first, then the custom Other display title.
            return Enum.TryParse(folderValue, out type) || ParseCustomOtherResourceTypeTitle(folderValue, out type);
        }

        private static bool ParseCustomOtherResourceTypeTitle(string folderValue, out ResourceType type)
        {
            type = 0;
            if (folderValue != ClientInfrastructure.ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle)
            {
                return false;
            }

            type = ResourceType.Other;
            return true;
        }
    }
}
