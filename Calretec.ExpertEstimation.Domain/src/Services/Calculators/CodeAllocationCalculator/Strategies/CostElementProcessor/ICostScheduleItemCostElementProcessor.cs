/*
 * Declares a cost element processor that works at schedule item level, taking the shared usage
 * context and the item context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface ICostScheduleItemCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
