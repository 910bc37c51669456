/*
 * Holds a list of inserted identifiers by reference and has no scope reference. The public setter
 * allows the list to be replaced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemRowsInsertedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemRowsInsertedClientMessage(List<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public List<Guid> ItemIds { get; set; }
    }
}
