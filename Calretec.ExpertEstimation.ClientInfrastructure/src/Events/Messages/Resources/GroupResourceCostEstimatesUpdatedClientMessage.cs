/*
 * Client message holding the ids of group resources whose cost estimates were updated, as an ISet,
 * so each id appears once; the set is stored as passed and stays publicly settable.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class GroupResourceCostEstimatesUpdatedClientMessage : ClientMessageBase
    {
        public GroupResourceCostEstimatesUpdatedClientMessage(ISet<Guid> updatedGroupResourceIds)
        {
            UpdatedGroupResourceIds = updatedGroupResourceIds;
        }

        public ISet<Guid> UpdatedGroupResourceIds { get; set; }
    }
}
