/*
 * Client message naming one resource whose resource type changed; the id comes from the
 * constructor and has a private setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceModelResourceTypeChangedClientMessage : ClientMessageBase
    {
        public ResourceModelResourceTypeChangedClientMessage(Guid resourceId)
        {
            ResourceId = resourceId;
        }

        public Guid ResourceId { get; private set; }
    }
}
