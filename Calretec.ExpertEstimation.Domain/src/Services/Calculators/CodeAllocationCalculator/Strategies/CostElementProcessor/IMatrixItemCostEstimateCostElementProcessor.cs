/*
 * Declares a cost element processor for the matrix template cost estimate of a matrix item.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IMatrixItemCostEstimateCostElementProcessor : ICostElementProcessor
    {
        /// <summary>
        /// Here the cost estimate context comes before the matrix item context.
        /// </summary>
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext);
    }
}
