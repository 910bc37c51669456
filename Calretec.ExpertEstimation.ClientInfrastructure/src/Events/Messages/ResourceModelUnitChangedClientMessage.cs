/*
 * Message identifying by Guid the resource whose model unit changed; the id can be set only
 * through the constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    using System;

    public class ResourceModelUnitChangedClientMessage : ClientMessageBase
    {
        public ResourceModelUnitChangedClientMessage(Guid resourceId)
        {
            ResourceId = resourceId;
        }

        public Guid ResourceId { get; private set; }
    }
}
