/*
 * Runs the calculation for one project's scheduled calculation context.
 */
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IDoCalculations
    {
        void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext);
    }
}
