/*
 * Carries the Guids of created project folders as an array stored by reference in a get-only
 * property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectFoldersCreatedClientMessage : ClientMessageBase
    {
        public Guid[] CreatedFolderIds { get; }
        public ProjectFoldersCreatedClientMessage(Guid[] createdFolderIds)
        {
            CreatedFolderIds = createdFolderIds;
        }
    }
}
