using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// A node of the scenario options' escalation tree started or stopped inheriting its
    /// escalation values.
    /// </summary>
    public class ScenarioEscalationResourceNodeInheritingChangedClientMessage : ClientMessageBase
    {
        public ScenarioEscalationResourceNodeInheritingChangedClientMessage(Guid nodeId)
        {
            NodeId = nodeId;
        }

        public Guid NodeId { get; }
    }
}
