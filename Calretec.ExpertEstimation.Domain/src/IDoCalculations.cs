/*
 * Contract for running calculations over a ProjectScheduledCalculationContext that the caller
 * supplies.
 */
namespace Calretec.ExpertEstimation.Domain
{
    public interface IDoCalculations
    {
        void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext);
    }
}
