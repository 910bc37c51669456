/*
 * Runs the three ways a cost schedule item can carry cost, in a fixed order: its own resource,
 * then a matrix item, then a linked cost estimate. Each sub-processor returns early when its case
 * does not apply, so this method calls all three without checks.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemCostElementProcessor : ICostScheduleItemCostElementProcessor
    {
        private readonly ICostScheduleItemElementCostEstimateCostElementProcessor _costScheduleItemElementCostEstimateCostElementProcessor;
        private readonly ICostScheduleItemMatrixItemCostElementProcessor _costScheduleItemElementMatrixItemCostElementProcessor;
        private readonly ICostScheduleItemResourceCostElementProcessor _costScheduleItemElementResourceCostElementProcessor;

        public CostScheduleItemCostElementProcessor
        (
            ICostScheduleItemElementCostEstimateCostElementProcessor costScheduleItemElementCostEstimateCostElementProcessor,
            ICostScheduleItemMatrixItemCostElementProcessor costScheduleItemElementMatrixItemCostElementProcessor,
            ICostScheduleItemResourceCostElementProcessor costScheduleItemElementResourceCostElementProcessor
        )
        {
            _costScheduleItemElementCostEstimateCostElementProcessor = costScheduleItemElementCostEstimateCostElementProcessor;
            _costScheduleItemElementMatrixItemCostElementProcessor = costScheduleItemElementMatrixItemCostElementProcessor;
            _costScheduleItemElementResourceCostElementProcessor = costScheduleItemElementResourceCostElementProcessor;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext
        )
        {
            // An item with a matrix identifier skips the cost-estimate step, and the matrix step
            // runs only for direct cost schedules, so those two never both run for one item. The
            // resource step depends only on the item's resource id.
            _costScheduleItemElementResourceCostElementProcessor.Process(context, itemContext);
            _costScheduleItemElementMatrixItemCostElementProcessor.Process(context, itemContext);
            _costScheduleItemElementCostEstimateCostElementProcessor.Process(context, itemContext);
        }
    }
}
