/*
 * Lets escalation options be overwritten from another options instance, and returns a bool.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUpdateableCashFlowEscalationOptions : ICashFlowScenarioEscalationOptions
    {
        bool SetEscalationOptions(ICashFlowScenarioEscalationOptions options);
    }
}
