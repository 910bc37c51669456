/*
 * Reports a batch of resource updates in a project as UpdateResourceMetadata entries, together
 * with a nullable lock scope id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourcesUpdated : ProjectRelatedFact
    {
        /// <summary>
        /// lockScope must be passed explicitly, even as null, unlike the optional creatingLockscope
        /// on ResourceCategoryFoldersCreated; LockScope cannot change after this runs.
        /// </summary>
        public ResourcesUpdated
        (
            Guid projectId,
            Guid? lockScope,
            UpdateResourceMetadata[] updatedResources
        ) : base(projectId)
        {
            LockScope = lockScope;
            UpdatedResources = updatedResources;
        }
     
        public Guid? LockScope { get; }
        public UpdateResourceMetadata[] UpdatedResources { get; protected set; }
    }
}
