/*
 * Carries the Guid of a project being deleted in a publicly settable property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectDeletingClientMessage : ClientMessageBase
    {
        public ProjectDeletingClientMessage(Guid projectId)
        {
            ProjectId = projectId;
        }

        public Guid ProjectId { get; set; }
    }
}
