namespace Calretec.ExpertEstimation.Domain.Services.Calculators.DirectCostSchedule
{
    /// <summary>
    /// Calculates the direct cost schedule of a project.
    /// </summary>
    public interface IDirectCostScheduleCalculatorDomainService
    {
    }
}
