/*
 * Holds the item identifiers through the ISet interface, stored as passed. It derives from
 * ClientMessageBase, not from the overhead item-set base.
 */
using System.Collections.Generic;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemResourcesChangedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemResourcesChangedClientMessage(ISet<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public ISet<Guid> ItemIds { get; }
    }
}
