/*
 * Holds an array of item identifiers stored as passed, not copied; the public setter also lets a
 * receiver replace it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemChildrenChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemChildrenChangedClientMessage(Guid[] itemIds)
        {
            ItemIds = itemIds;
        }

        public Guid[] ItemIds { get; set; }
    }
}
