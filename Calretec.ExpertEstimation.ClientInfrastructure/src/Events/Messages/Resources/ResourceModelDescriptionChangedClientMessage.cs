/*
 * Client message naming one resource whose description changed; the id is set in the constructor
 * and only this class can change it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceModelDescriptionChangedClientMessage : ClientMessageBase
    {
        public ResourceModelDescriptionChangedClientMessage(Guid resourceId)
        {
            ResourceId = resourceId;
        }

        public Guid ResourceId { get; private set; }
    }
}
