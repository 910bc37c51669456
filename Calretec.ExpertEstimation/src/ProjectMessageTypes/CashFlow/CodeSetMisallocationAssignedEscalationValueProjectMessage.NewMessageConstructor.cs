using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CodeSetMisallocationAssignedEscalationValueProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CodeSetMisallocationAssignedEscalationValueProjectMessage(string codeSetName, string codeName, string cashFlowScenarioName, Guid cashFlowScenarioId)
            : base(ProjectMessageSource.CashFlow, ProjectMessageViewAction.None, ProjectMessageTypeResources.CodeSetMisallocationAssignedEscalationValue.FormatWith(codeSetName, codeName, cashFlowScenarioName), null, cashFlowScenarioId, entityName: cashFlowScenarioName)
        {
            CodeSetName = codeSetName;
            CodeName = codeName;
            CashFlowScenarioName = cashFlowScenarioName;
            CashFlowScenarioId = cashFlowScenarioId;
        }
    }
}
