/*
 * Extends the schedule item calculation model for direct cost items with a hidden flag and a
 * matrix item identifier.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    public interface IDirectCostScheduleItemCalculationModelCalculationModel :
        ICostScheduleItemCalculationModel
    {
        bool IsHidden { get; }
        MatrixItemIdentifier MatrixItemIdentifier { get; }
    }
}
