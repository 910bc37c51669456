/*
 * Client message listing resource ids whose types changed; the array is kept as given and remains
 * publicly writable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceTypesChangedClientMessage : ClientMessageBase
    {
        public Guid[] ResourceIds { get; set; }

        public ResourceTypesChangedClientMessage(Guid[] resourceIds)
        {
            ResourceIds = resourceIds;
        }
    }
}
