/*
 * Declares a cost element processor for a schedule item's matrix item. Unlike the matrix item
 * processor, it gets no matrix item context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface ICostScheduleItemMatrixItemCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
