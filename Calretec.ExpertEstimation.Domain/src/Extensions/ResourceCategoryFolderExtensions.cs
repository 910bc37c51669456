/*
 * Builds backslash-separated folder paths from a Guid lookup of folders and orders folder lists by
 * depth in the tree. A parent that is missing from the lookup ends the walk up the tree:
 * GetFolderPath then returns an empty string or a path with a leading backslash, and the depth
 * count stops there. Sorting works on the caller's list in place and returns a read-only view of
 * that same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Extensions;

public static class ResourceCategoryFolderExtensions
{
    /// <summary>
    /// Recurses up the ParentId chain. Root A with child B gives "A\B". If C sits under B but A is
    /// missing from the lookup, B yields "" and C yields "\C". A folder missing from the lookup
    /// gives "".
    /// </summary>
    public static string GetFolderPath(this IUpdatableResourceFolder folder,
        IDictionary<Guid, IUpdatableResourceFolder> folderLookups)
    {
        if (!folderLookups.ContainsKey(folder.Id) ||
            (folder.ParentId != Guid.Empty && !folderLookups.ContainsKey(folder.ParentId)))
        {
            return string.Empty;
        }

        if (folder.ParentId != Guid.Empty)
        {
            var parentFolder = folderLookups[folder.ParentId];
            return $"{GetFolderPath(parentFolder, folderLookups)}\\{folder.Name}";
        }
        else
        {
            return folder.Name;
        }
    }

    /// <summary>
    /// Id-based overload: an unknown id gives an empty string; otherwise it uses the folder
    /// overload.
    /// </summary>
    public static string GetFolderPath(this Guid folderId, IDictionary<Guid, IUpdatableResourceFolder> folderLookups)
    {
        if (!folderLookups.ContainsKey(folderId))
        {
            return string.Empty;
        }

        return folderLookups[folderId].GetFolderPath(folderLookups);
    }

    /// <summary>
    /// ToDictionary throws ArgumentException on duplicate Ids. The comparer puts deeper folders
    /// first, so for root A, child B and grandchild C the order is C, B, A. Within one depth the
    /// descendant checks decide, otherwise the order is left to List.Sort, which is not stable.
    /// </summary>
    public static IReadOnlyList<IUpdatableResourceFolder> SortFoldersByAncestorDescendantOrder(
        List<IUpdatableResourceFolder> folderList)
    {
        Dictionary<Guid, IUpdatableResourceFolder> folderDict = folderList.ToDictionary(f => f.Id);

        var depthMap = CalculateDepthMap(folderList, folderDict);

        folderList.Sort((folderA, folderB) =>
        {
            var depthA = depthMap[folderA.Id];
            var depthB = depthMap[folderB.Id];

            if (depthA != depthB)
            {
                return depthB.CompareTo(depthA);
            }

            if (IsDescendant(folderA.Id,
                    folderB.Id, folderDict))
            {
                return -1;
            }

            if (IsDescendant(folderB.Id,
                    folderA.Id, folderDict))
            {
                return 1;
            }

            return 0;
        });

        return folderList.AsReadOnly();
    }

    /// <summary>
    /// Depth counts ancestors that appear in folderList: root A is 0, child B is 1, grandchild C is
    /// 2. A folder whose parent is not in the list counts as 0.
    /// </summary>
    private static Dictionary<Guid, int> CalculateDepthMap(List<IUpdatableResourceFolder> folderList,
        Dictionary<Guid, IUpdatableResourceFolder> folderDict)
    {
        var depthMap = new Dictionary<Guid, int>();

        foreach (var folder in folderList)
        {
            var depth = 0;
            var currentId = folder.ParentId;

            while (currentId != Guid.Empty && folderDict.ContainsKey(currentId))
            {
                depth++;
                currentId = folderDict[currentId].ParentId;
            }

            depthMap[folder.Id] = depth;
        }

        return depthMap;
    }

    /// <summary>
    /// Walks up from descendantId and returns true as soon as some folder on the chain has
    /// ancestorId as its parent. The walk stops at an empty ParentId or at an id missing from
    /// folderDict.
    /// </summary>
    private static bool IsDescendant(Guid descendantId, Guid ancestorId,
        Dictionary<Guid, IUpdatableResourceFolder> folderDict)
    {
        var currentId = descendantId;

        while (currentId != Guid.Empty && folderDict.TryGetValue(currentId, out var currentFolder))
        {
            if (currentFolder.ParentId == ancestorId)
            {
                return true;
            }

            currentId = currentFolder.ParentId;
        }

        return false;
    }
}
