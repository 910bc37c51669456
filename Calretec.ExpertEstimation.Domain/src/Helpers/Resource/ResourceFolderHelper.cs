/*
 * Turns a backslash-separated folder path into the id of its deepest category folder in a resource
 * schedule, creating any missing folder on the way.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Helpers.Resource
{
    class ResourceFolderHelper
    {
        public static Guid? GetOrCreateFolderId(Guid projectId, ResourceSchedule resourceSchedule, string folderPath)
        {
            // If there is no folder path, don't create any folder hierarchy (not even a default folder)
            return GetOrCreateFolderId(projectId, resourceSchedule, folderPath, Guid.Empty);
        }

        /// <summary>
        /// Each call handles the first path segment under parentFolderId. It finds or adds that
        /// folder, then recurses on the rest of the path. For "A\B", it finds or creates A under
        /// the root, then B under A, and returns B's id.
        /// </summary>
        private static Guid? GetOrCreateFolderId(Guid projectId, ResourceSchedule resourceSchedule, string folderPath, Guid parentFolderId)
        {
            // An empty or whitespace path returns null and creates nothing. This null ends the
            // recursion.
            if (string.IsNullOrWhiteSpace(folderPath)) return default(Guid?);

            int firstSeparatorIndex = folderPath.IndexOf('\\');

            string folderStr = firstSeparatorIndex < 0 ? folderPath : folderPath.Substring(0, firstSeparatorIndex);

            // Top-level folders, those with an empty parent id, match their names ignoring case.
            // Deeper levels must match case exactly.
            var comparisonStrategy = (parentFolderId == Guid.Empty ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);

            var folder = resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Name.Equals(folderStr, comparisonStrategy) && f.ParentId == parentFolderId);
            if (folder == null)
            {
                folder = resourceSchedule.AddNewCategoryFolder(projectId, parentFolderId, folderStr, null);
            }

            var remainder = firstSeparatorIndex < 0 ? string.Empty : folderPath.Substring(firstSeparatorIndex + 1);
            // When the remainder is empty, for example after the last segment or a trailing
            // separator, the recursion returns null and the current folder's id is used.
            return GetOrCreateFolderId(projectId, resourceSchedule, remainder, folder.Id) ?? folder.Id;
        }
    }
}
