/*
 * Declares a cost element processor for a cost estimate under a group resource, receiving the
 * usage, item, group resource cost estimate and group resource contexts.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IGroupResourceCostEstimateCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
            ICodeSetGroupResourceCalculatorContext groupResourceContext);
    }
}
