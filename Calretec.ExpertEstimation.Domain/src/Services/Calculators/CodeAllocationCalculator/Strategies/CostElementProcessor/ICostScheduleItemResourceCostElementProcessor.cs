/*
 * Declares a cost element processor for a schedule item's resource, taking only the usage and item
 * contexts and no per-resource context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface ICostScheduleItemResourceCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
