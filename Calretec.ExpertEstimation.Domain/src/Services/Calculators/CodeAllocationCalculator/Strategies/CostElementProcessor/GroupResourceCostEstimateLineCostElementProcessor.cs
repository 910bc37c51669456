/*
 * Processes one cost estimate line within a group resource. It reads how much of the line's
 * resource the estimate uses, scales that by the group's base and used quantities, and adds
 * markup. It then updates the line's escalation value and builds a resource context that goes on
 * to the base or the group resource processor. Sending a group resource back to the group
 * processor makes processing recursive through nested groups. The group processor is reached
 * through this class's own chain, so it is assigned through a property after construction, and
 * Process refuses to run until it is set.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.CostEstimateLineEscalationValue;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.MarkupResourceQuantities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class GroupResourceCostEstimateLineCostElementProcessor : IGroupResourceCostEstimateLineCostElementProcessor
    {
        private readonly IBaseResourceCostElementProcessor _baseResourceCostElementProcessor;
        private readonly ICodeSetResourceCalculatorContextBuilder _codeSetResourceCalculatorContextBuilder;
        private readonly ICostEstimateLineEscalationValueCalculator _costEstimateLineEscalationValueCalculator;
        /// <summary>
        /// Is given the group's ResourceQuantity, its BaseQuantity and its markups on non-group
        /// resources, and returns markup quantities looked up by resource id.
        /// </summary>
        private readonly IMarkupResourceQuantitiesCalculator _markupResourceQuantitiesCalculator;
        //set by DI container, cannot be constructor injected due to circular references
        private IGroupResourceCostElementProcessor _groupResourceCostElementProcessor;

        public GroupResourceCostEstimateLineCostElementProcessor(
            IMarkupResourceQuantitiesCalculator markupResourceQuantitiesCalculator,
            ICostEstimateLineEscalationValueCalculator costEstimateLineEscalationValueCalculator,
            IBaseResourceCostElementProcessor baseResourceCostElementProcessor,
            ICodeSetResourceCalculatorContextBuilder codeSetResourceCalculatorContextBuilder)
        {
            _markupResourceQuantitiesCalculator = markupResourceQuantitiesCalculator;
            _costEstimateLineEscalationValueCalculator = costEstimateLineEscalationValueCalculator;
            _baseResourceCostElementProcessor = baseResourceCostElementProcessor;
            _codeSetResourceCalculatorContextBuilder = codeSetResourceCalculatorContextBuilder;
        }

        //circular dependency resolved by setting a property after construction
        public IGroupResourceCostElementProcessor GroupResourceCostElementProcessor
        {
            set => _groupResourceCostElementProcessor = value;
            get => _groupResourceCostElementProcessor;
        }

        /// <summary>
        /// The three contexts and the group processor must be non-null or an exception is thrown. A
        /// line without a resource, or whose estimate result holds no quantity for that resource,
        /// returns without changing anything.
        /// </summary>
        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
            ICodeSetGroupResourceCalculatorContext groupResourceContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            if (costEstimateLineCalculatorContext == null)
            {
                throw new ExpertEstimationException("Group Resource Cost Estimate Line cannot be processed. Cost Estimate Line Calculator Context was null.");
            }

            if (groupResourceContext == null)
            {
                throw new ExpertEstimationException(
                    "Group Resource Cost Estimate Line cannot be processed. Group Resource Context was null.");
            }

            if (costEstimateContext == null)
            {
                throw new ExpertEstimationException(
                    $"Group Resource Cost Estimate Line cannot be processed. Cost Estimate Context was null.");
            }

            // The property must have been set after construction; without it a group resource on
            // this line could not be dispatched.
            if (GroupResourceCostElementProcessor == null)
            {
                throw new ExpertEstimationException("Group Resource Processor is null.");
            }

            if (!costEstimateLineCalculatorContext.HasResource)
            {
                return;
            }

            //determine the cost estimate line quantity
            if (!costEstimateLineCalculatorContext.CostEstimateLineCalculationResult.ResourceUsage.ResourceQuantities.TryGetValue(
                    costEstimateLineCalculatorContext.Resource.Id, out var costEstimateResourcesQty))
            {
                //cost estimate does not use that resource
                return;
            }

            //determine the markup quantities, if any
            var markupResourceUsageQuantities =
                _markupResourceQuantitiesCalculator.GetQuantities(costEstimateContext,
                    costEstimateLineCalculatorContext,
                    groupResourceContext.ResourceQuantity,
                    groupResourceContext.Resource.BaseQuantity, GetMarkupsForBaseResourcesOnly(context, groupResourceContext));

            //determine the divident resource quantity factor
            var quantityFactor =
                costEstimateResourcesQty / groupResourceContext.Resource.BaseQuantity *
                groupResourceContext.ResourceQuantity;

            //determine if there are any markup quantities
            var totalMarkupQty =
                markupResourceUsageQuantities.GetValueOrDefault(costEstimateLineCalculatorContext.Resource.Id);

            //the effective quantity of the resource is the resource quantity plus any added markup
            var effectiveResourceQuantity = quantityFactor + totalMarkupQty;

            // Example: the estimate uses 10 units of the line's resource, the group's BaseQuantity
            // is 5 and its ResourceQuantity is 3, so quantityFactor is 10 / 5 * 3 = 6. With 0.5
            // units of markup for that resource, the effective quantity is 6.5. A resource with no
            // markup entry gets the default of zero. The escalation value uses the effective
            // quantity, while the resource context below receives quantityFactor and the markup
            // map separately.
            _costEstimateLineEscalationValueCalculator.Calculate(itemContext, costEstimateLineCalculatorContext, effectiveResourceQuantity);


            // When the group carries cost estimate code allocation values, a map with the same
            // keys is built, with each value wrapped in a CostEstimateLineCodeAllocationValue tied
            // to this line; otherwise the group's per-code values are passed on as they are.
            var codeAllocationValuesRef = groupResourceContext.CostEstimateCodeAllocationValues != null
                ? groupResourceContext.CostEstimateCodeAllocationValues
                    .ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (ICodeAllocationValueAccumulator)new CostEstimateLineCodeAllocationValue(costEstimateLineCalculatorContext.CostEstimateLine, kvp.Value))
                : groupResourceContext.CodeAllocationValuesByCodeId;

            //build resource context
            var costEstimateLineResourceQuantitiesContext = _codeSetResourceCalculatorContextBuilder.Build(costEstimateLineCalculatorContext.Resource, quantityFactor,
                costEstimateLineCalculatorContext.LineEscalationValue, codeAllocationValuesRef,
                markupResourceUsageQuantities, context.CalcResourceUnitsPerUnit, groupResourceContext.CurrentGroupResourceAccumulationLevel);

            //resolve the processor
            if (_baseResourceCostElementProcessor.ShouldProcess(costEstimateLineResourceQuantitiesContext))
            {
                _baseResourceCostElementProcessor.Process(context, itemContext,
                    costEstimateLineResourceQuantitiesContext);
            }

            // This check is independent of the base check rather than an else branch, so each
            // processor runs only on its own ShouldProcess. The group processor accepts only group
            // resources, and the context carries the current group accumulation level on to it.
            if (_groupResourceCostElementProcessor.ShouldProcess(costEstimateLineResourceQuantitiesContext))
            {
                _groupResourceCostElementProcessor.Process(context, itemContext,
                    costEstimateLineResourceQuantitiesContext);
            }
        }

        /// <summary>
        /// Returns the group's markups limited to those whose resource, looked up by id in the
        /// shared resource map, is not a group, or null when the group has no markups; the Where
        /// filter is deferred until the result is enumerated.
        /// </summary>
        private static IEnumerable<KeyValuePair<System.Guid, decimal>> GetMarkupsForBaseResourcesOnly(ICodeSetResourceUsageCalculatorContext context, ICodeSetGroupResourceCalculatorContext groupResourceContext)
        {
            var markups = groupResourceContext.Markups;
            if (markups == null)
            {
                return null;
            }

            return markups.Where(markup => context.ResourcesById[markup.Key].ResourceType != ResourceType.Group);
        }
    }
}
