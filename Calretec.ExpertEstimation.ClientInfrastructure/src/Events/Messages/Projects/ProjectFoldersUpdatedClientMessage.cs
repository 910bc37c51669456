/*
 * Carries the Guids of updated project folders in an array kept by reference and set once by the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectFoldersUpdatedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedFolderIds { get; }
        public ProjectFoldersUpdatedClientMessage(Guid[] updatedFolderIds)
        {
            UpdatedFolderIds = updatedFolderIds;
        }
    }
}
