/*
 * Signals that pre-margin adjustment totals changed within a scope; it carries no data besides the
 * scope Guid.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class PremarginAdjustmentsTotalsChangedClientMessage : ScopedClientMessageBase
    {
        public PremarginAdjustmentsTotalsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
