using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// Event Called when a R&amp;O Grid has added, removed or edited an item
    /// </summary>
    public class RiskAndOpportunitiesTotalsChangedClientMessage : ScopedClientMessageBase
    {
        public RiskAndOpportunitiesTotalsChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
