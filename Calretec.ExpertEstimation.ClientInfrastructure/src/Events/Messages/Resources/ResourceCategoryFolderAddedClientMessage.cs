/*
 * Scoped client message naming a newly added folder; FolderId is set by the constructor but
 * remains publicly writable afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceCategoryFolderAddedClientMessage : ScopedClientMessageBase
    {
        public Guid FolderId { get; set; }

        public ResourceCategoryFolderAddedClientMessage(Guid scopeId, Guid folderId) : base(scopeId)
        {
            FolderId = folderId;
        }
    }
}
