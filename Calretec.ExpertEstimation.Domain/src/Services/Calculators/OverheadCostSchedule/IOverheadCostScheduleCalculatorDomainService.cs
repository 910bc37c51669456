namespace Calretec.ExpertEstimation.Domain.Services.Calculators.OverheadCostSchedule
{
    /// <summary>
    /// Calculates the overhead cost schedule of a project.
    /// </summary>
    public interface IOverheadCostScheduleCalculatorDomainService
    {
    }
}
