/*
 * Contract for running validation over a ProjectScheduledCalculationContext that the caller
 * supplies.
 */
namespace Calretec.ExpertEstimation.Domain
{
    public interface IDoValidation
    {
        void Validate(ProjectScheduledCalculationContext scheduledCalculationContext);
    }
}
