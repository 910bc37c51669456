using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage(Guid entityId, string entityName, DateTime? lastProgressClaimDate)
            : base(ProjectMessageSource.CashFlow, ProjectMessageViewAction.None, ProjectMessageTypeResources.CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessageDescription.FormatWith(entityName, lastProgressClaimDate), null, entityId, entityName: entityName)
        {
            LastProgressClaimDate = lastProgressClaimDate;
        }
    }
}
