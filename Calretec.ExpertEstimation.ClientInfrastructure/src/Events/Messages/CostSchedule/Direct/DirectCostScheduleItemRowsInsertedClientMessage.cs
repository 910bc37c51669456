/*
 * Holds a list of inserted item identifiers by reference. Unlike the added-rows message, it
 * carries no scope reference and has a public setter.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemRowsInsertedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemRowsInsertedClientMessage(List<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public List<Guid> ItemIds { get; set; }
    }
}
