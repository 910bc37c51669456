/*
 * Client message recording a resource rename with the resource id and both the previous and the
 * new name; all three are get-only, so they are fixed when the message is built.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceRenamedClientMessage : ClientMessageBase
    {
        public ResourceRenamedClientMessage(Guid resourceId, string previousName, string newName)
        {
            ResourceId = resourceId;
            PreviousName = previousName;
            NewName = newName;
        }

        public Guid ResourceId { get; }

        public string PreviousName { get; }

        public string NewName { get; }
    }
}
