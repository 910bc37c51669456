/*
 * With no access modifier this class is internal to its assembly; it forwards the scope identifier
 * to its base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    class OverheadCostScheduleItemCancelEditClientMessage : ScopedClientMessageBase
    {
        public OverheadCostScheduleItemCancelEditClientMessage(Guid scopeId) 
            : base(scopeId)
        {
        }
    }
}
