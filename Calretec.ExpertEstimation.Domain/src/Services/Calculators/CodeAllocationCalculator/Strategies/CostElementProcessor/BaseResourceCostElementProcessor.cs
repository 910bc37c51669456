/*
 * Handles one non-group resource on a schedule item. It rejects group resources, adds any markup
 * to the resource quantity, then runs every injected cost strategy and, when sell rates are
 * loaded, every injected income strategy. Callers use the public ShouldProcess to choose this
 * processor, and ProcessResourceInternal repeats it as a guard. The cost side and the income side
 * each get their own context from a builder but share the usage, item and resource contexts. The
 * markup is written back onto the resource context before either side runs, so cost and income
 * strategies all see the marked-up quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class BaseResourceCostElementProcessor : ResourceCostElementProcessorBase, IBaseResourceCostElementProcessor
    {
        /// <summary>
        /// Each strategy sequence is run in full, in enumeration order; this class picks none of
        /// them out.
        /// </summary>
        private readonly IEnumerable<IIncomeProcessorStrategy> _incomeProcessorStrategies;
        private readonly IEnumerable<ICostProcessorStrategy> _costProcessorStrategies;

        private readonly ICodeSetResourceCostCalculatorContextBuilder _codeSetResourceCostCalculatorContextBuilder;
        private readonly ICodeSetResourceIncomeCalculatorContextBuilder _codeSetResourceIncomeCalculatorContextBuilder;

        public BaseResourceCostElementProcessor
        (
            IEnumerable<IIncomeProcessorStrategy> incomeProcessorStrategies,
            IEnumerable<ICostProcessorStrategy> costProcessorStrategies,
            ICodeSetResourceCostCalculatorContextBuilder codeSetResourceCostCalculatorContextBuilder,
            ICodeSetResourceIncomeCalculatorContextBuilder codeSetResourceIncomeCalculatorContextBuilder
        )
        {
            _incomeProcessorStrategies = incomeProcessorStrategies;
            _costProcessorStrategies = costProcessorStrategies;

            _codeSetResourceCostCalculatorContextBuilder = codeSetResourceCostCalculatorContextBuilder;
            _codeSetResourceIncomeCalculatorContextBuilder = codeSetResourceIncomeCalculatorContextBuilder;
        }

        /// <summary>
        /// True only for resource types listed in NonGroupResourceTypes. Group resources fail here,
        /// and the caller checks the group processor separately.
        /// </summary>
        public override bool ShouldProcess(ICodeSetResourceCalculatorContext resourceContext)
        {
            return CommonConstants.NonGroupResourceTypes.Contains(resourceContext.Resource.ResourceType);
        }

        protected override void ProcessResourceInternal
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext
        )
        {
            // Guards against being reached without the caller's ShouldProcess check, so a group
            // resource throws instead of being costed as a base resource.
            if (!ShouldProcess(resourceContext))
            {
                throw new ExpertEstimationException("Base Resource Processor should not be called for Group Resources.");
            }

            // The markup map is optional and keyed by resource id; a missing map or id leaves the
            // quantity unchanged. For example, a quantity of 10 with a markup of 2 becomes 12, not
            // 20.
            if (resourceContext.Markups != null &&
                resourceContext.Markups.TryGetValue(resourceContext.Resource.Id, out var markupFactor))
            {
                //Markup should be usage as a flat value on top of Resource Quantity
                resourceContext.ResourceQuantity = (resourceContext.ResourceQuantity + markupFactor);
            }

            // Cost runs before income, so the income context is built from the resource context as
            // the cost strategies left it.
            ProcessResourceCost(context, itemContext, resourceContext);
            ProcessResourceIncome(context, itemContext, resourceContext);
        }

        private void ProcessResourceCost
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext
        )
        {
            // One cost context is built per call, from the item context alone, and all cost
            // strategies share it.
            var resourceCostContext = _codeSetResourceCostCalculatorContextBuilder.Build
            (
                itemContext
            );

            foreach (var strategy in _costProcessorStrategies)
            {
                strategy.Process(context, itemContext, resourceContext, resourceCostContext);
            }
        }

        private void ProcessResourceIncome
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext
        )
        {
            // Currently, this is only required for scopes. Rather than check the schedule type, if there are sell rates loaded
            // this will still process the attached income.
            if (itemContext.ResourceSellRatesById != null)
            {
                // A non-null but empty sell-rate map still reaches this point, so the income
                // context is built and every income strategy runs.
                var resourceIncomeContext = _codeSetResourceIncomeCalculatorContextBuilder.Build
                (
                    itemContext,
                    resourceContext
                );

                foreach (var strategy in _incomeProcessorStrategies)
                {
                    strategy.Process(context, itemContext, resourceContext, resourceIncomeContext);
                }
            }
        }
    }
}
