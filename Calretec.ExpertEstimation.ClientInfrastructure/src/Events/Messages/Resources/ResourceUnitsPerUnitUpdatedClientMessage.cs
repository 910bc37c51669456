/*
 * Client message holding the HashSet of resource ids whose units per unit were updated; the set is
 * kept by reference and only this class may reassign it.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceUnitsPerUnitUpdatedClientMessage : ClientMessageBase
    {
        public ResourceUnitsPerUnitUpdatedClientMessage(HashSet<Guid> updatedResourceIds)
        {
            UpdatedResourceIds = updatedResourceIds;
        }

        public HashSet<Guid> UpdatedResourceIds { get; private set; }
    }
}
