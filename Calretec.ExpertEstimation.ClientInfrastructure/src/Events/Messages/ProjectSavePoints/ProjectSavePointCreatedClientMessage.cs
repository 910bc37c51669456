/*
 * Carries the Guid of a created save point, set once in the constructor through a get-only
 * property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSavePoints
{
    public class ProjectSavePointCreatedClientMessage : ClientMessageBase
    {
        public ProjectSavePointCreatedClientMessage(Guid newSavePointId)
        {
            NewSavePointId = newSavePointId;
        }

        public Guid NewSavePointId { get; }
    }
}
