/*
 * Signals a scoped risk and opportunity change; only the scope Guid reaches the base constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class RiskAndOpportunityChangedClientMessage : ScopedClientMessageBase
    {
        public RiskAndOpportunityChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
