/*
 * Forwards a parent identifier and a depth unchanged to
 * CostScheduleItemParentAncestryDepthChangeClientMessage; the subclass only adds a distinct type.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostItemParentAncestryDepthChangeClientMessage : CostScheduleItemParentAncestryDepthChangeClientMessage
    {
        public OverheadCostItemParentAncestryDepthChangeClientMessage(Guid parentId, int depth) 
            : base(parentId, depth)
        {
        }
    }
}
