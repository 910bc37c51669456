/*
 * Declares a cost element processor for a cost estimate within a schedule item. It receives the
 * usage, item and cost estimate contexts, outermost first.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface ICostScheduleItemCostEstimateCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetCostEstimateCalculatorContext costEstimateContext);
    }
}
