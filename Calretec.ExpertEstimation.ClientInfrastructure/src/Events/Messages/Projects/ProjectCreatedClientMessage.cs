/*
 * Carries the Guid of a newly created project through a get-only property set in the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectCreatedClientMessage : ClientMessageBase
    {
        public Guid NewProjectId { get; }

        public ProjectCreatedClientMessage(Guid newProjectId)
        {
            NewProjectId = newProjectId;
        }
    }
}
