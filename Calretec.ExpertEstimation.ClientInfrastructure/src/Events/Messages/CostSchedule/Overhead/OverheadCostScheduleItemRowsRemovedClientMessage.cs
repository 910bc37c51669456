/*
 * Holds the removed identifiers as an array. Unlike the direct version, the setter is public, so
 * any holder can replace the array.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemRowsRemovedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemRowsRemovedClientMessage(Guid[] ids)
        {
            Ids = ids;
        }

        public Guid[] Ids { get; set; }
    }
}
