/*
 * Records that an allocated resource was moved from one folder to another. It holds the project
 * id, which is passed to the base, the resource, and the id of the folder the resource left.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class AllocatedResourceFolderIdChanged : ProjectRelatedFact
    {
        public AllocatedResourceFolderIdChanged(Guid projectId, IResource resource, Guid fromFolderId) : base(projectId)
        {
            Resource = resource;
            FromFolderId = fromFolderId;
        }

        public IResource Resource { get; set; }
        public Guid FromFolderId { get; set; }
    }
}
