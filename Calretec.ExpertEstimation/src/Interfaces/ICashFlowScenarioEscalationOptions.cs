/*
 * Scenario escalation switches, including whether escalation reaches sell values, plus option
 * arrays per resource node and per code set.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenarioEscalationOptions
    {
        bool IsEscalationEnabled { get; }
        bool IsEscalationIncludedInSellValues { get; }

        ICashFlowScenarioResourceNodeEscalationOptions[] ResourceNodeEscalationOptions { get; }
        ICashFlowScenarioCodeSetEscalationOptions[] CodeSetEscalationOptions { get; }
    }
}
