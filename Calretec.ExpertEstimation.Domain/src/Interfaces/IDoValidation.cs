/*
 * Validates a project's scheduled calculation context, which is the same input IDoCalculations
 * takes.
 */
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IDoValidation
    {
        void Validate(ProjectScheduledCalculationContext scheduledCalculationContext);
    }
}
