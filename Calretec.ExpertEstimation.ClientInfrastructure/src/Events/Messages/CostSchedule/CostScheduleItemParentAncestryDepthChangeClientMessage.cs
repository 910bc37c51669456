/*
 * Abstract base for messages that pair a parent id with a depth. Only derived types can be built,
 * and they may reassign both values through the protected setters.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public abstract class CostScheduleItemParentAncestryDepthChangeClientMessage : ClientMessageBase
    {
        public Guid ParentId { get; protected set; }

        public int Depth { get; protected set; }

        protected CostScheduleItemParentAncestryDepthChangeClientMessage(Guid parentId, int depth)
        {
            ParentId = parentId;
            Depth = depth;
        }
    }
}
