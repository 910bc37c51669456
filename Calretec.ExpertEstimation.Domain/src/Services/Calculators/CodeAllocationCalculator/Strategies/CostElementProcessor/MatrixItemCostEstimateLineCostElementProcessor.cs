/*
 * Processes one cost estimate line within a matrix item. The line's resource quantity from the
 * estimate result is scaled from the template's quantity to the matrix item's quantity, and markup
 * is added. The line's escalation value is then updated, and a resource context is built and
 * handed to the base or group resource processor. It follows the same steps as the group line
 * processor, but scales by different quantities, takes the group processor through its
 * constructor, and starts the group accumulation level at zero.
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
    public class MatrixItemCostEstimateLineCostElementProcessor : IMatrixItemCostEstimateLineCostElementProcessor
    {
        private readonly ICostEstimateLineEscalationValueCalculator _costEstimateLineEscalationValueCalculator;
        private readonly IBaseResourceCostElementProcessor _baseResourceCostElementProcessor;
        private readonly IGroupResourceCostElementProcessor _groupResourceCostElementProcessor;
        private readonly ICodeSetResourceCalculatorContextBuilder _codeSetResourceCalculatorContextBuilder;
        /// <summary>
        /// Is given the matrix item quantity, the template quantity and the item's markups on
        /// non-group resources, and returns markup quantities looked up by resource id.
        /// </summary>
        private readonly IMarkupResourceQuantitiesCalculator _markupResourceQuantitiesCalculator;

        public MatrixItemCostEstimateLineCostElementProcessor(
            IMarkupResourceQuantitiesCalculator markupResourceQuantitiesCalculator,
            ICostEstimateLineEscalationValueCalculator costEstimateLineEscalationValueCalculator,
            IBaseResourceCostElementProcessor baseResourceCostElementProcessor,
            IGroupResourceCostElementProcessor groupResourceCostElementProcessor,
            ICodeSetResourceCalculatorContextBuilder codeSetResourceCalculatorContextBuilder)
        {
            _costEstimateLineEscalationValueCalculator = costEstimateLineEscalationValueCalculator;
            _baseResourceCostElementProcessor = baseResourceCostElementProcessor;
            _groupResourceCostElementProcessor = groupResourceCostElementProcessor;
            _codeSetResourceCalculatorContextBuilder = codeSetResourceCalculatorContextBuilder;
            _markupResourceQuantitiesCalculator = markupResourceQuantitiesCalculator;
        }

        /// <summary>
        /// Null line, matrix item or cost estimate contexts throw; a line with no resource, or
        /// whose estimate result holds no quantity for that resource, returns without effect.
        /// </summary>
        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            if (costEstimateLineCalculatorContext == null)
            {
                throw new ExpertEstimationException("Matrix Item Cost Estimate Line cannot be processed. Cost Estimate Line Calculator Context was null.");
            }

            if (matrixItemContext == null)
            {
                throw new ExpertEstimationException(
                    "Matrix Item Cost Estimate Line cannot be processed. Matrix Item Context was null.");
            }

            if (costEstimateContext == null)
            {
                throw new ExpertEstimationException(
                    "Matrix Item Cost Estimate Line cannot be processed. Cost Estimate Context was null.");
            }

            if (!costEstimateLineCalculatorContext.HasResource)
            {
                return;
            }

            //determine the cost estimate line quantity for the resource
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
                    matrixItemContext.Quantity,
                    matrixItemContext.MatrixCostEstimateTemplate.Quantity, GetMarkupsForBaseResourcesOnly(context, matrixItemContext));

            //determine the resource quantities
            var quantityFactor =
                costEstimateResourcesQty / matrixItemContext.MatrixCostEstimateTemplate.Quantity *
                matrixItemContext.Quantity;

            //determine if there are any markup quantities
            var totalMarkupQty =
                markupResourceUsageQuantities.GetValueOrDefault(costEstimateLineCalculatorContext.Resource.Id);

            //the effective quantity of the resource is the resource quantity plus any added markup
            var effectiveResourceQuantity = quantityFactor + totalMarkupQty;

            // Example: the line's resource quantity is 4, the template quantity is 2 and the
            // matrix item quantity is 5, so quantityFactor is 4 / 2 * 5 = 10. With a markup of 1
            // for that resource, the escalation value is computed from 11. A missing markup entry
            // counts as zero. The builder below receives quantityFactor, not the effective
            // quantity.
            _costEstimateLineEscalationValueCalculator.Calculate(itemContext, costEstimateLineCalculatorContext, effectiveResourceQuantity);

            // When cost estimate code allocation values are present, each one is wrapped in a
            // CostEstimateLineCodeAllocationValue for this line under the same key; otherwise the
            // matrix item's per-code values are passed on directly.
            var codeAllocationValuesRef = matrixItemContext.CostEstimateCodeAllocationValues != null
                ? matrixItemContext.CostEstimateCodeAllocationValues
                    .ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (ICodeAllocationValueAccumulator)new CostEstimateLineCodeAllocationValue(costEstimateLineCalculatorContext.CostEstimateLine, kvp.Value))
                : matrixItemContext.CodeAllocationValuesByCodeId;

            //build resource context
            var costEstimateLineResourceQuantitiesContext = _codeSetResourceCalculatorContextBuilder.Build(costEstimateLineCalculatorContext.Resource, quantityFactor,
                costEstimateLineCalculatorContext.LineEscalationValue,
                codeAllocationValuesRef, markupResourceUsageQuantities, context.CalcResourceUnitsPerUnit, 0);

            //resolve the processor
            if (_baseResourceCostElementProcessor.ShouldProcess(costEstimateLineResourceQuantitiesContext))
            {
                _baseResourceCostElementProcessor.Process(context, itemContext,
                    costEstimateLineResourceQuantitiesContext);
            }

            // Checked independently of the base check. A group resource enters the group chain
            // from here with accumulation level zero, and deeper lines take their level from the
            // group context instead.
            if (_groupResourceCostElementProcessor.ShouldProcess(costEstimateLineResourceQuantitiesContext))
            {
                _groupResourceCostElementProcessor.Process(context, itemContext,
                    costEstimateLineResourceQuantitiesContext);
            }
        }

        /// <summary>
        /// Returns the matrix item's markups limited to non-group resources, looked up by id in the
        /// shared resource map, or null when the item has none; the Where filter is deferred until
        /// the result is enumerated.
        /// </summary>
        private static IEnumerable<KeyValuePair<System.Guid, decimal>> GetMarkupsForBaseResourcesOnly(ICodeSetResourceUsageCalculatorContext context, ICodeSetMatrixItemCalculatorContext matrixItemContext)
        {
            var markups = matrixItemContext.Markups;
            if (markups == null)
            {
                return null;
            }

            return markups.Where(markup => context.ResourcesById[markup.Key].ResourceType != ResourceType.Group);
        }
    }
}
