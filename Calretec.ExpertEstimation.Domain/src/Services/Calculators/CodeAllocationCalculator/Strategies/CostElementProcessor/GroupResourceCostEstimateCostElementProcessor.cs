/*
 * Walks the cost estimate lines of a group resource's cost estimate and passes each one to the
 * line processor, together with the shared resource usage, schedule item, cost estimate and group
 * contexts. Each line context is produced on demand from a factory delegate and disposed once its
 * line is done.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class GroupResourceCostEstimateCostElementProcessor : IGroupResourceCostEstimateCostElementProcessor
    {
        private readonly IGroupResourceCostEstimateLineCostElementProcessor
            _groupResourceCostEstimateLineCostElementProcessor;

        public GroupResourceCostEstimateCostElementProcessor(
            IGroupResourceCostEstimateLineCostElementProcessor groupResourceCostEstimateLineCostElementProcessor)
        {
            _groupResourceCostEstimateLineCostElementProcessor =
                groupResourceCostEstimateLineCostElementProcessor;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
            ICodeSetGroupResourceCalculatorContext groupResourceContext)
        {
            // A null context fails fast; a context with no lines simply does nothing.
            if (costEstimateContext == null)
            {
                throw new ExpertEstimationException(
                    $"Cost Estimate Context was null.");
            }

            //iterate all applicable cost estimate lines to process the material and group resources
            foreach (var lazyCostEstimateLineContext in costEstimateContext.CostEstimateLineContexts)
            {
                // Invoking the delegate creates the line context only now; the using declaration
                // disposes it at the end of this iteration, before the next one is created.
                using var costEstimateLineContext = lazyCostEstimateLineContext();

                _groupResourceCostEstimateLineCostElementProcessor.Process(context,
                    itemContext, costEstimateContext, groupResourceContext, costEstimateLineContext);
            }
        }
    }
}
