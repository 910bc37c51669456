/*
 * Carries the Guid of an updated project, assigned once in the constructor and read-only
 * afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectUpdatedClientMessage : ClientMessageBase
    {
        public Guid UpdatedProjectId { get; }

        public ProjectUpdatedClientMessage(Guid updatedProjectId)
        {
            UpdatedProjectId = updatedProjectId;
        }
    }
}
