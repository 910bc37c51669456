/*
 * Costs the resource attached directly to a cost schedule item. It looks the resource up by the
 * item's resource id and builds a resource context from the item quantity, the resource's
 * escalation value and the item's code usages. It hands that context to the base and group
 * resource processors, each asked through ShouldProcess whether it applies. Items without a
 * resource id, or whose resource is not in the usage context, are skipped quietly.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemResourceCostElementProcessor : ICostScheduleItemResourceCostElementProcessor
    {
        private readonly IBaseResourceCostElementProcessor _baseResourceCostElementProcessor;
        private readonly IGroupResourceCostElementProcessor _groupResourceCostElementProcessor;

        private readonly ICodeSetResourceCalculatorContextBuilder _codeSetResourceCalculatorContextBuilder;

        public CostScheduleItemResourceCostElementProcessor
        (
            IBaseResourceCostElementProcessor baseResourceCostElementProcessor,
            IGroupResourceCostElementProcessor groupResourceCostElementProcessor,
            ICodeSetResourceCalculatorContextBuilder codeSetResourceCalculatorContextBuilder
        )
        {
            _baseResourceCostElementProcessor = baseResourceCostElementProcessor;
            _groupResourceCostElementProcessor = groupResourceCostElementProcessor;

            _codeSetResourceCalculatorContextBuilder = codeSetResourceCalculatorContextBuilder;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext
        )
        {
            if (itemContext.ScheduleItemCalculationModel.ResourceId.IsNullOrEmpty())
            {
                return;
            }

            // Unlike the matrix and cost-estimate paths, an unknown resource id is not an error;
            // the item simply adds no resource cost.
            if (!context.ResourcesById.TryGetValue(itemContext.ScheduleItemCalculationModel.ResourceId.Value, out var resource))
            {
                return;
            }

            // Same fallback as for matrix items: estimated quantity first, then quantity, then 0.
            var quantity = itemContext.ScheduleItemCalculationModel.EstimatedQuantity ??
                           itemContext.ScheduleItemCalculationModel.Quantity ??
                           0;

            var resourceEscalation = itemContext.ScheduleItemCalculationModel.GetResourceEscalationValue(itemContext.ScheduleItemCalculationModel.ResourceId);

            // Usage values are cast with as, so any value that is not an
            // ICodeAllocationValueAccumulator reaches the builder as null.
            var codeUsages = itemContext.CostScheduleItemUsagesByCodeId.ToDictionaryWithCapacity
            (
                kvp => kvp.Key,
                kvp => kvp.Value as ICodeAllocationValueAccumulator
            );

            var resourceContext = _codeSetResourceCalculatorContextBuilder.Build
            (
                resource,
                quantity,
                resourceEscalation,
                codeUsages,
                null,
                context.CalcResourceUnitsPerUnit,
                0 // Resource Children are always at depth 0
            );

            // The two checks are independent rather than if/else, so each processor runs whenever
            // its own ShouldProcess agrees; the base one accepts only non-group resource types.
            if (_baseResourceCostElementProcessor.ShouldProcess(resourceContext))
            {
                _baseResourceCostElementProcessor.Process
                (
                    context,
                    itemContext,
                    resourceContext
                );
            }

            if (_groupResourceCostElementProcessor.ShouldProcess(resourceContext))
            {
                _groupResourceCostElementProcessor.Process
                (
                    context,
                    itemContext,
                    resourceContext
                );
            }
        }
    }
}
