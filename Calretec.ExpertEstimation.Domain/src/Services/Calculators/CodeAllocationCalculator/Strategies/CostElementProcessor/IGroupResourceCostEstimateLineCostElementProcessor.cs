/*
 * Declares a cost element processor for a single cost estimate line under a group resource.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IGroupResourceCostEstimateLineCostElementProcessor : ICostElementProcessor
    {
        /// <summary>
        /// Adds the line context to the group resource cost estimate signature, so the line context
        /// is needed on top of all four outer contexts.
        /// </summary>
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
            ICodeSetGroupResourceCalculatorContext groupResourceContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext);
    }
}
