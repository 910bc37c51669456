/*
 * Holds an array of item identifiers without copying it. The public setter allows the array to be
 * replaced after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemsNoLongerParentsClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemsNoLongerParentsClientMessage(Guid[] itemIds)
        {
            ItemIds = itemIds;
        }

        public Guid[] ItemIds { get; set; }
    }
}
