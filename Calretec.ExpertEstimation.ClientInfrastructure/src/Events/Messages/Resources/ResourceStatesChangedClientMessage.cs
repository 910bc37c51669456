/*
 * Client message listing resource ids whose states changed; the array is stored as passed and
 * stays publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceStatesChangedClientMessage : ClientMessageBase
    {
        public Guid[] ResourceIds { get; set; }

        public ResourceStatesChangedClientMessage(Guid[] resourceIds)
        {
            ResourceIds = resourceIds;
        }
    }
}
