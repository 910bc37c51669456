/*
 * Declares a cost element processor for one cost estimate line within a schedule item's cost
 * estimate.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface ICostScheduleItemCostEstimateLineCostElementProcessor : ICostElementProcessor
    {
        /// <summary>
        /// Receives the whole chain of contexts down to the line, so each must be built before this
        /// is called.
        /// </summary>
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetCostEstimateCalculatorContext costEstimateContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext);
    }
}
