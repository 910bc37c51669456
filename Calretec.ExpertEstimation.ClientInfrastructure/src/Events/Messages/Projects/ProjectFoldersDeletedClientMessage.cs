/*
 * Carries the Guids of deleted project folders; the array reference is fixed, though its elements
 * can still be written.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectFoldersDeletedClientMessage : ClientMessageBase
    {
        public Guid[] DeletedFolderIds { get; }
        public ProjectFoldersDeletedClientMessage(Guid[] deletedFolderIds)
        {
            DeletedFolderIds = deletedFolderIds;
        }
    }
}
