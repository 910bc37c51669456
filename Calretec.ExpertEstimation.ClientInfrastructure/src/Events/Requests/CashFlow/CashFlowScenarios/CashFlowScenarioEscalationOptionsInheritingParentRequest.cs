using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// A node of the scenario options' escalation tree was set to inherit: the escalation options
    /// page of the scope finds the folder node it inherits from and hands it to the node
    /// (SetInheritingEscalationOptions).
    /// </summary>
    public class CashFlowScenarioEscalationOptionsInheritingParentRequest : ScopedClientRequestBase
    {
        public CashFlowScenarioEscalationOptionsInheritingParentRequest(Guid nodeId, Guid scopeId) : base(scopeId)
        {
            NodeId = nodeId;
        }

        public Guid NodeId { get; }
    }
}
