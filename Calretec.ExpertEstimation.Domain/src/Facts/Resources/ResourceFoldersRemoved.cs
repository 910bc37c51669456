/*
 * Carries the resource folders removed from a project; the protected setter lets only derived
 * facts reassign the array.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceFoldersRemoved : ProjectRelatedFact
    {
        public ResourceFoldersRemoved(Guid projectId, IResourceFolder[] resourceFolders) : base(projectId)
        {
            ResourceFolders = resourceFolders;
        }

        public IResourceFolder[] ResourceFolders { get; protected set; }
    }
}
