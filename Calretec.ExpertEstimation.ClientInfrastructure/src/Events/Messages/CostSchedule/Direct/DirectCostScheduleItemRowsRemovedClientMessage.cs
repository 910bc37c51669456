/*
 * Holds the removed row identifiers as an array kept by reference. The private setter fixes it
 * once construction is done.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemRowsRemovedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemRowsRemovedClientMessage(Guid[] ids)
        {
            Ids = ids;
        }

        public Guid[] Ids { get; private set; }
    }
}
