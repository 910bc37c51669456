/*
 * Overhead cost item result that adds only a settable formula compiled for the overhead item
 * calculation context to the base result.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
    public interface IOverheadCostScheduleItemCalculationResult : ICostScheduleItemCalculationResult
    {
        IFormula<OverheadCostScheduleItemCalculationContext> CompiledFormula { get; set; }
    }

}
