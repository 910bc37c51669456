/*
 * Message naming, by Guid, the project whose protection changed; the id is set in the constructor
 * but stays publicly settable.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    using System;

    public class ProjectProtectionChangedClientMessage : ClientMessageBase
    {
        public Guid ProjectId { get; set; }

        public ProjectProtectionChangedClientMessage(Guid projectId)
        {
            ProjectId = projectId;
        }
    }
}
