/*
 * Handles a cost estimate line that refers to a resource directly. Process first runs the
 * escalation calculator on the line context with the line's resource quantity. It then copies the
 * line's per-code usages into a new dictionary and builds a resource calculator context. That
 * context takes the resource, the quantity, the line's escalation value, those usages, the markups
 * and the units-per-unit value from the usage context. It is passed to the base-resource and then
 * the group-resource cost element processor, each only if that processor's ShouldProcess accepts
 * it.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.CostEstimateLineEscalationValue;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostEstimateLineProcessor
{
    public class CostEstimateLineResourceProcessor : ICostEstimateLineProcessor, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICostEstimateLineEscalationValueCalculator _costEstimateLineEscalationValueCalculator;
        private readonly ICodeSetResourceCalculatorContextBuilder _codeSetResourceCalculatorContextBuilder;
        private readonly IBaseResourceCostElementProcessor _baseResourceCostElementProcessor;
        private readonly IGroupResourceCostElementProcessor _groupResourceCostElementProcessor;

        public CostEstimateLineResourceProcessor(ICostEstimateLineEscalationValueCalculator costEstimateLineEscalationValueCalculator, ICodeSetResourceCalculatorContextBuilder codeSetResourceCalculatorContextBuilder, IBaseResourceCostElementProcessor baseResourceCostElementProcessor, IGroupResourceCostElementProcessor groupResourceCostElementProcessor)
        {
            _costEstimateLineEscalationValueCalculator = costEstimateLineEscalationValueCalculator;
            _codeSetResourceCalculatorContextBuilder = codeSetResourceCalculatorContextBuilder;
            _baseResourceCostElementProcessor = baseResourceCostElementProcessor;
            _groupResourceCostElementProcessor = groupResourceCostElementProcessor;
        }

        /// <summary>
        /// Process checks HasResource again and returns without effect when it is false.
        /// </summary>
        public bool CanExecute(ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            return costEstimateLineCalculatorContext.HasResource;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext)
        {
            if (!costEstimateLineCalculatorContext.HasResource)
            {
                return;
            }
            
            var interimEffectiveResourceQuantity = costEstimateLineCalculatorContext.ResourceQuantity;
            // Runs before LineEscalationValue is read from the same line context in the Build call
            // below. Any value it stores there is therefore what the resource context receives,
            // and moving this call after Build would change which escalation value is used.
            _costEstimateLineEscalationValueCalculator.Calculate(itemContext, costEstimateLineCalculatorContext, interimEffectiveResourceQuantity);
          
            // The resource context gets its own dictionary keyed by code id, whose entries are the
            // line's usage values.
            var codeAllocationValuesByCodeId = costEstimateLineCalculatorContext.CostEstimateLineUsagesByCodeId.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => kvp.Value);
            var resourceContext = _codeSetResourceCalculatorContextBuilder.Build(costEstimateLineCalculatorContext.Resource, interimEffectiveResourceQuantity, costEstimateLineCalculatorContext.LineEscalationValue, codeAllocationValuesByCodeId, costEstimateLineCalculatorContext.Markups, context.CalcResourceUnitsPerUnit, 0);
          
            // The two checks are independent, so a resource context may go through both
            // processors, one or neither. When both apply, the base processor always runs first.
            if (_baseResourceCostElementProcessor.ShouldProcess(resourceContext))
            {
                _baseResourceCostElementProcessor.Process(context, itemContext, resourceContext);
            }

            if (_groupResourceCostElementProcessor.ShouldProcess(resourceContext))
            {
                _groupResourceCostElementProcessor.Process(context, itemContext, resourceContext);
            }

        }
    }
}
