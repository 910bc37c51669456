using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// The escalation dates of one node of the scenario options' escalation tree changed; nodes
    /// inheriting from it refresh their summary.
    /// </summary>
    public class ScenarioEscalationDatesChangedClientMessage : ClientMessageBase
    {
        public ScenarioEscalationDatesChangedClientMessage(Guid nodeIdUpdated)
        {
            NodeIdUpdated = nodeIdUpdated;
        }

        public Guid NodeIdUpdated { get; }
    }
}
