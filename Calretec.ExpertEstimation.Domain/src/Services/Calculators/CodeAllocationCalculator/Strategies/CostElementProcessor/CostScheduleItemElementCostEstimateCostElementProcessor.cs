/*
 * Links a cost schedule item to its calculated cost estimate and starts estimate processing. It
 * reads the item's cost estimate id and calculation result id, resolves both from the usage
 * context, builds an estimate context from them and passes it to the cost estimate processor,
 * which walks the estimate's lines. Items without a result id are skipped. Items that name a
 * matrix item are skipped too, since the matrix processor handles them.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemElementCostEstimateCostElementProcessor : ICostScheduleItemElementCostEstimateCostElementProcessor
    {
        private readonly ICostScheduleItemCostEstimateCostElementProcessor _costScheduleItemCostEstimateCostElementProcessor;

        private readonly ICodeSetCostEstimateCalculatorContextBuilder _codeSetCostEstimateCalculatorContextBuilder;

        public CostScheduleItemElementCostEstimateCostElementProcessor
        (
            ICostScheduleItemCostEstimateCostElementProcessor costScheduleItemCostEstimateCostElementProcessor,
            ICodeSetCostEstimateCalculatorContextBuilder codeSetCostEstimateCalculatorContextBuilder
        )
        {
            _costScheduleItemCostEstimateCostElementProcessor = costScheduleItemCostEstimateCostElementProcessor;
            _codeSetCostEstimateCalculatorContextBuilder = codeSetCostEstimateCalculatorContextBuilder;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext
        )
        {
            var costScheduleItem = itemContext.ScheduleItemCalculationModel;
            // A missing item model is treated as a broken context, not as an item to skip.
            if (costScheduleItem == null)
            {
                throw new ExpertEstimationException("No Schedule Item on Item Context.");
            }

            // Because of the null-conditional, an item with no direct schedule item passes the
            // second test; only a present matrix identifier skips it.
            if (costScheduleItem.CostEstimateCalculationResultId.IsEmpty() || itemContext.DirectScheduleItem?.MatrixItemIdentifier != null)
            {
                return;
            }

            var costEstimateId = costScheduleItem.CostEstimateId;

            // The estimate id itself is not checked here. A lookup miss throws with the id in the
            // message, and so does a missing result below.
            var costEstimate = context.GetCostEstimateById(costEstimateId);
            if (costEstimate == null)
            {
                throw new ExpertEstimationException($"Cost Estimate not found on Context (Cost Estimate Id: {costEstimateId})");
            }

            var costEstimateCalculationResultId = costScheduleItem.CostEstimateCalculationResultId;
            var costEstimateCalculationResult = context.GetCostEstimateCalculationResultById(costEstimateCalculationResultId);
            if (costEstimateCalculationResult == null)
            {
                throw new ExpertEstimationException($"Cost Estimate Result not found on Context (Cost Estimate Result Id: {costEstimateCalculationResultId})");
            }

            // The estimate context is built fresh for each item and passed straight on; it is not
            // kept here.
            var costEstimateContext = _codeSetCostEstimateCalculatorContextBuilder.Build
            (
                context,
                itemContext,
                costEstimate,
                costEstimateCalculationResult
            );

            _costScheduleItemCostEstimateCostElementProcessor.Process
            (
                context,
                itemContext,
                costEstimateContext
            );
        }
    }
}
