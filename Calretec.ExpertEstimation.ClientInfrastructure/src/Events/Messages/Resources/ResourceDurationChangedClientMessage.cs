/*
 * Client message holding the HashSet of resource ids whose duration changed; the set is kept by
 * reference and only this class can reassign the property.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceDurationChangedClientMessage : ClientMessageBase
    {
        public ResourceDurationChangedClientMessage(HashSet<Guid> updatedResourceIds)
        {
            UpdatedResourceIds = updatedResourceIds;
        }

        public HashSet<Guid> UpdatedResourceIds { get; private set; }
    }
}
