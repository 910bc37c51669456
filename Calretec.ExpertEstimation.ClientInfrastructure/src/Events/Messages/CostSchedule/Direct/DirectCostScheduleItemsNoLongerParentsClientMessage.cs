/*
 * Holds an array of item identifiers stored by reference. The public setter lets any holder of the
 * message replace the array afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemsNoLongerParentsClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemsNoLongerParentsClientMessage(Guid[] itemIds)
        {
            ItemIds = itemIds;
        }

        public Guid[] ItemIds { get; set; }
    }
}
