/*
 * Handles a resource context whose resource is a group. It checks the resource type, builds a
 * group resource context and then a cost estimate context from it, and hands both to the group
 * cost estimate processor. That processor walks the estimate's lines. The line processor can call
 * back into this class when a line's resource is itself a group, so nested groups are handled
 * recursively down the chain. ShouldProcess serves both as the filter callers use to pick a
 * processor and as the guard inside the processing method.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class GroupResourceCostElementProcessor : ResourceCostElementProcessorBase, IGroupResourceCostElementProcessor
    {
        private readonly ICodeSetGroupResourceCalculatorContextBuilder _codeSetGroupResourceCalculatorContextBuilder;

        private readonly ICodeSetGroupResourceCostEstimateCalculatorContextBuilder
            _codeSetGroupResourceCostEstimateCalculatorContextBuilder;

        /// <summary>
        /// Receives both built contexts and iterates the group's cost estimate lines; it is the
        /// next step in the chain after the two builders.
        /// </summary>
        private readonly IGroupResourceCostEstimateCostElementProcessor _groupResourceCostEstimateCostElementProcessor;

        // ReSharper disable once SuggestBaseTypeForParameterInConstructor
        public GroupResourceCostElementProcessor(
            IGroupResourceCostEstimateCostElementProcessor groupResourceCostEstimateCostElementProcessor,
            ICodeSetGroupResourceCalculatorContextBuilder codeSetGroupResourceCalculatorContextBuilder,
            ICodeSetGroupResourceCostEstimateCalculatorContextBuilder
                codeSetGroupResourceCostEstimateCalculatorContextBuilder)
        {
            _groupResourceCostEstimateCostElementProcessor =
                groupResourceCostEstimateCostElementProcessor;
            _codeSetGroupResourceCalculatorContextBuilder = codeSetGroupResourceCalculatorContextBuilder;
            _codeSetGroupResourceCostEstimateCalculatorContextBuilder =
                codeSetGroupResourceCostEstimateCalculatorContextBuilder;
        }

        /// <summary>
        /// True only for ResourceType.Group; the base resource processor decides with its own
        /// check, so callers test both processors.
        /// </summary>
        public override bool ShouldProcess(ICodeSetResourceCalculatorContext resourceContext)
        {
            return resourceContext.Resource.ResourceType == ResourceType.Group;
        }

        protected override void ProcessResourceInternal(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext)
        {
            // Re-checks the type so that a non-group resource reaching this override fails with an
            // exception instead of being built into a group context.
            if (!ShouldProcess(resourceContext))
            {
                throw new ExpertEstimationException(
                    "Group Resource Processor should not be called for Base Resources.");
            }

            var groupResourceContext = _codeSetGroupResourceCalculatorContextBuilder.Build(context, resourceContext);

            // Built after the group context because it takes that context as input.
            var costEstimateContext = _codeSetGroupResourceCostEstimateCalculatorContextBuilder.Build(context, itemContext, groupResourceContext);

            _groupResourceCostEstimateCostElementProcessor.Process(context, itemContext, costEstimateContext, groupResourceContext);
        }
    }
}
