using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedProjectMessage(Guid entityId, string entityName, decimal unbalancedValue)
            : base(ProjectMessageSource.CashFlow, ProjectMessageViewAction.None, ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedPart1 + ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedPart2.FormatWith(unbalancedValue) + ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedPart3, null, entityId, entityName: entityName)
        {
            UnbalancedValue = unbalancedValue;
        }
    }
}
