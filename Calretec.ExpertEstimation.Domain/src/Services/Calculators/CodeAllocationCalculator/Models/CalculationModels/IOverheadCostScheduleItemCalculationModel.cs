namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    /// <summary>
    /// An overhead cost schedule line as the code allocation calculator sees it; it has no members
    /// beyond those of every schedule line.
    /// </summary>
    public interface IOverheadCostScheduleItemCalculationModel :
        ICostScheduleItemCalculationModel
    {
    }
}
