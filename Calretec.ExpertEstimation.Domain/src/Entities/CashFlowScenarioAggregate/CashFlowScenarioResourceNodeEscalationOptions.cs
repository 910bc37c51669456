using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// Escalation of one resource node (a category folder or a resource): either inherited from
    /// the node above it or its own list of escalation steps.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioResourceNodeEscalationOptionsSurrogate))]
    public class CashFlowScenarioResourceNodeEscalationOptions : ICashFlowScenarioResourceNodeEscalationOptions
    {
        public CashFlowScenarioResourceNodeEscalationOptions()
        {
            EscalationValues = Array.Empty<ICashFlowScenarioResourceTypeEscalationOption>();
        }

        /// <summary>
        /// A null list of steps is kept as an empty one.
        /// </summary>
        public CashFlowScenarioResourceNodeEscalationOptions(Guid resourceNodeId, bool isInheritingOptions,
            CashFlowScenarioResourceTypeEscalationOption[] escalationValues)
        {
            ResourceNodeId = resourceNodeId;
            IsInheritingOptions = isInheritingOptions;
            EscalationValues = escalationValues?.Cast<ICashFlowScenarioResourceTypeEscalationOption>().ToArray()
                               ?? Array.Empty<ICashFlowScenarioResourceTypeEscalationOption>();
        }

        public Guid ResourceNodeId { get; }
        public bool IsInheritingOptions { get; }
        public ICashFlowScenarioResourceTypeEscalationOption[] EscalationValues { get; }
    }
}
