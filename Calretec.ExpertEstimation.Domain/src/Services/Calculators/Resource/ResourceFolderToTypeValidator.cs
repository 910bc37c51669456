/*
 * Checks that a resource's type matches the type of its folder, found by climbing parent folders
 * until one has an entry in the context's type map.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public static class ResourceFolderToTypeValidator
    {
        public static bool ValidateResourceFolderIdAgainstType(IResourceScheduleCalculationContext context, IResource resource)
        {
            // A folder missing from ResourceFoldersById fails validation at once, without reaching
            // the lookup.
            if (!context.ResourceFoldersById.ContainsKey(resource.FolderId))
            {
                return false;
            }

            return resource.ResourceType == GetResourceTypeFromFolderId(resource.FolderId, context.ResourceFoldersById, context.ResourceTypeByFolderId);
        }

        /// <summary>
        /// Example: folder F has no type entry but its parent P maps to a type, so F resolves to
        /// P's type. An ancestor id absent from both maps throws ExpertEstimationException.
        /// </summary>
        private static ResourceType GetResourceTypeFromFolderId(Guid folderId,
            Dictionary<Guid, IUpdatableResourceFolder> foldersById,
            Dictionary<Guid, ResourceType> resourceTypesByFolderId)
        {
            if (resourceTypesByFolderId.ContainsKey(folderId))
            {
                return resourceTypesByFolderId[folderId];
            }

            if (!foldersById.ContainsKey(folderId))
            {
                throw new ExpertEstimationException("Resource folder Id has no parent");
            }

            return GetResourceTypeFromFolderId(foldersById[folderId].ParentId, foldersById, resourceTypesByFolderId);
        }
    }
}
