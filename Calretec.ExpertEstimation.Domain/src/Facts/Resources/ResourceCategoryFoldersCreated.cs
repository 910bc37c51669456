/*
 * Reports resource category folders created in a project, with an optional lock scope id that
 * identifies the creating scope.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceCategoryFoldersCreated : ProjectRelatedFact
    {
        public IResourceFolder[] ResourceFolders { get; set; }
        /// <summary>
        /// The null initializer is always overwritten by the constructor, whose creatingLockscope
        /// parameter defaults to null when omitted.
        /// </summary>
        public Guid? CreatingLockscope { get; } = null;

        public ResourceCategoryFoldersCreated(Guid projectId, IResourceFolder[] resourceFolders, Guid? creatingLockscope = null) : base(projectId)
        {
            ResourceFolders = resourceFolders;
            CreatingLockscope = creatingLockscope;
        }
    }
}
