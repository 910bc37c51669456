/*
 * Walks the cost estimate lines of a matrix item's template cost estimate and gives each one to
 * the matrix line processor along with the shared contexts. Line contexts come from factory
 * delegates, so each is created only when reached and disposed before the next is made.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class MatrixItemCostEstimateCostElementProcessor : IMatrixItemCostEstimateCostElementProcessor
    {
        private readonly IMatrixItemCostEstimateLineCostElementProcessor
            _matrixItemCostEstimateLineCostElementProcessor;

        public MatrixItemCostEstimateCostElementProcessor(
            IMatrixItemCostEstimateLineCostElementProcessor matrixItemCostEstimateLineCostElementProcessor)
        {
            _matrixItemCostEstimateLineCostElementProcessor =
                matrixItemCostEstimateLineCostElementProcessor;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext)
        {
            // A null context throws; an empty line sequence just does nothing.
            if (costEstimateContext == null)
            {
                throw new ExpertEstimationException(
                    "Cost Estimate Context was null.");
            }

            //iterate all applicable cost estimate lines to process the resources
            foreach (var lazyCostEstimateLineContext in costEstimateContext.CostEstimateLineContexts)
            {
                using var costEstimateLineContext = lazyCostEstimateLineContext();

                // Runs while the line context is still alive; the using declaration disposes it
                // when this iteration ends.
                _matrixItemCostEstimateLineCostElementProcessor.Process(context, itemContext,
                    costEstimateContext,
                    matrixItemContext,
                    costEstimateLineContext);
            }
        }
    }
}
