/*
 * The constructor sets two get-only flags once: whether the changed scenario is the active one,
 * and whether escalation is enabled for it.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// The options of a cash flow scenario changed.
    /// </summary>
    public class CashFlowScenarioOptionsUpdatedClientMessage : ClientMessageBase
    {
        public CashFlowScenarioOptionsUpdatedClientMessage(bool isActiveScenario, bool isEscalationEnabled)
        {
            IsActiveScenario = isActiveScenario;
            IsEscalationEnabled = isEscalationEnabled;
        }

        public bool IsActiveScenario { get; }

        public bool IsEscalationEnabled { get; }
    }
}
