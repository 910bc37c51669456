/*
 * Client message listing resource ids whose units changed; the array is stored as passed and stays
 * publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceUnitsChangedClientMessage : ClientMessageBase
    {
        public Guid[] ResourceIds { get; set; }

        public ResourceUnitsChangedClientMessage(Guid[] resourceIds)
        {
            ResourceIds = resourceIds;
        }
    }
}
