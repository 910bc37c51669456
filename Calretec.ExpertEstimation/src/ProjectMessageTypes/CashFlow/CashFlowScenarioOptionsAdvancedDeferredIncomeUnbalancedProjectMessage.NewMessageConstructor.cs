using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage(Guid entityId, string entityName, decimal unbalancedValue)
            : base(ProjectMessageSource.CashFlow, ProjectMessageViewAction.None, ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart1 + ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart2.FormatWith(unbalancedValue) + ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart3, null, entityId, entityName: entityName)
        {
            UnbalancedValue = unbalancedValue;
        }
    }
}
