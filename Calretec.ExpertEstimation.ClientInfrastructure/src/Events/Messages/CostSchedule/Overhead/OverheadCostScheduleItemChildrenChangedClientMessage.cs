/*
 * Holds an array of item identifiers without copying it. The public setter lets any holder of the
 * message replace it after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemChildrenChangedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemChildrenChangedClientMessage(Guid[] itemIds)
        {
            ItemIds = itemIds;
        }

        public Guid[] ItemIds { get; set; }
    }
}
