/*
 * Sealed client message listing the resources whose carbon allocations changed; the read-only
 * collection is stored as given and exposed through a get-only property.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public sealed class ResourceCarbonAllocationsChangedClientMessage : ClientMessageBase
    {
        public IReadOnlyCollection<Guid> UpdatedResourceIds { get; }

        public ResourceCarbonAllocationsChangedClientMessage(IReadOnlyCollection<Guid> updatedResourceIds)
        {
            UpdatedResourceIds = updatedResourceIds;
        }
    }
}
