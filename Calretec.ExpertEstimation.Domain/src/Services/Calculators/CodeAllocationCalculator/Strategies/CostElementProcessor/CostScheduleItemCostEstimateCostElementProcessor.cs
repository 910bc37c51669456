/*
 * Walks the lines of one cost estimate and hands each line to the line processor. Each line
 * context is produced on demand by a delegate and disposed as soon as that line is processed, so
 * only one line context is alive at a time.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemCostEstimateCostElementProcessor : ICostScheduleItemCostEstimateCostElementProcessor
    {
        private readonly ICostScheduleItemCostEstimateLineCostElementProcessor _costScheduleItemCostEstimateLineCostElementProcessor;

        public CostScheduleItemCostEstimateCostElementProcessor
        (
            ICostScheduleItemCostEstimateLineCostElementProcessor costScheduleItemCostEstimateLineCostElementProcessor
        )
        {
            _costScheduleItemCostEstimateLineCostElementProcessor = costScheduleItemCostEstimateLineCostElementProcessor;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetCostEstimateCalculatorContext costEstimateContext
        )
        {
            // A null estimate context is an error here, while the line processor quietly returns
            // on a null.
            if (costEstimateContext == null)
            {
                throw new ExpertEstimationException("Cost Estimate Context was null.");
            }

            foreach (var costEstimateLineContext in costEstimateContext.CostEstimateLineContexts)
            {
                // If the delegate returns null, using skips disposal and the line processor
                // returns early, so that line is passed over.
                using (var costEstimateLineCalculatorContext = costEstimateLineContext.Invoke())
                {
                    _costScheduleItemCostEstimateLineCostElementProcessor.Process
                    (
                        context,
                        itemContext,
                        costEstimateContext,
                        costEstimateLineCalculatorContext
                    );
                }
            }
        }
    }
}
