/*
 * Passes a parent identifier and a depth unchanged to
 * CostScheduleItemParentAncestryDepthChangeClientMessage; this subclass adds no state, only a
 * distinct type.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostItemParentAncestryDepthChangeClientMessage : CostScheduleItemParentAncestryDepthChangeClientMessage
    {
        public DirectCostItemParentAncestryDepthChangeClientMessage(Guid parentId, int depth)
            : base(parentId, depth)
        {
        }
    }
}
