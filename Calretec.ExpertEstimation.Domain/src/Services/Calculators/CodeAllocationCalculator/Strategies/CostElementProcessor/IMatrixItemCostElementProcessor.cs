/*
 * Declares a cost element processor for a matrix item, taking the usage, item and matrix item
 * contexts.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IMatrixItemCostElementProcessor : ICostElementProcessor
    {
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext);
    }
}
