/*
 * Derives from ClientMessageBase directly, not from the shared item-set base, and exposes its ISet
 * as UpdatedIds rather than ItemIds.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemsQuantityChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemsQuantityChangedClientMessage(ISet<Guid> updatedIds)
        {
            UpdatedIds = updatedIds;
        }

        public ISet<Guid> UpdatedIds { get; }
    }
}
