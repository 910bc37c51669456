/*
 * Scoped message reporting the new direct-cost-schedule flag. scopeId goes to the scoped base
 * class, and the flag is stored in IsDirectCostSchedule.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class IsDirectCostScheduleChangedClientMessage : ScopedClientMessageBase
    {
        public bool IsDirectCostSchedule { get; set; }

        public IsDirectCostScheduleChangedClientMessage(Guid scopeId, bool isDirectCostSchedule)
            : base(scopeId)
        {
            IsDirectCostSchedule = isDirectCostSchedule;
        }
    }
}
