/*
 * Declares a cost element processor for one line of a matrix template cost estimate.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IMatrixItemCostEstimateLineCostElementProcessor : ICostElementProcessor
    {
        /// <summary>
        /// The line context is the kind the matrix template line builder returns, and that builder
        /// takes the same outer contexts.
        /// </summary>
        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext);
    }
}
