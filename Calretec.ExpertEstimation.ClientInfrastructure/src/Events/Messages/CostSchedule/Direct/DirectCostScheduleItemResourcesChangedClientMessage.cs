/*
 * Holds the item identifiers as an ISet, stored as passed. Receivers therefore see the sender's
 * set implementation and any later changes to its contents.
 */
using System.Collections.Generic;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemResourcesChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemResourcesChangedClientMessage(ISet<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public ISet<Guid> ItemIds { get; }
    }
}
