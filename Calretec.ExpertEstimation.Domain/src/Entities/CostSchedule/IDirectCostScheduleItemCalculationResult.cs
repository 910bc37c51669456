/*
 * Direct cost item result that adds a settable formula compiled for the direct item calculation
 * context and a read-only hidden flag.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
    public interface IDirectCostScheduleItemCalculationResult : ICostScheduleItemCalculationResult
    {
        IFormula<DirectCostScheduleItemCalculationContext> CompiledFormula { get; set; }
        bool IsHidden { get; }
    }
}
