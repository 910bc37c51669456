/*
 * Escalation values for one resource node, with a flag for inheriting options.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenarioResourceNodeEscalationOptions
    {
        Guid ResourceNodeId { get; }
        bool IsInheritingOptions { get; }
        ICashFlowScenarioResourceTypeEscalationOption[] EscalationValues { get; }
    }
}
