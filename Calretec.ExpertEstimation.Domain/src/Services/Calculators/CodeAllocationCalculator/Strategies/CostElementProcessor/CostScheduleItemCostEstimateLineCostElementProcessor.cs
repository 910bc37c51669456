/*
 * Processes a single cost estimate line. It attaches the markup quantities computed for the line,
 * then picks the one line processor that claims the line and runs it. The markup calculator, the
 * processors' CanExecute checks and the chosen processor all read the same line context, in that
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.MarkupResourceQuantities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostEstimateLineProcessor;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class CostScheduleItemCostEstimateLineCostElementProcessor : ICostScheduleItemCostEstimateLineCostElementProcessor
    {
        private readonly IMarkupResourceQuantitiesCalculator _markupResourceQuantitiesCalculator;
        private readonly IEnumerable<ICostEstimateLineProcessor> _costEstimateLineProcessors;

        public CostScheduleItemCostEstimateLineCostElementProcessor
        (
            IMarkupResourceQuantitiesCalculator markupResourceQuantitiesCalculator,
            IEnumerable<ICostEstimateLineProcessor> costEstimateLineProcessors
        )
        {
            _markupResourceQuantitiesCalculator = markupResourceQuantitiesCalculator;
            _costEstimateLineProcessors = costEstimateLineProcessors;
        }

        public void Process
        (
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetCostEstimateCalculatorContext costEstimateContext,
            ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext
        )
        {
            // Null contexts end processing silently rather than throwing, so such a line adds
            // nothing.
            if (costEstimateLineCalculatorContext == null)
            {
                return;
            }

            if (costEstimateContext == null)
            {
                return;
            }

            // Markups are set before selection, so both CanExecute and Process see the line with
            // its markups attached.
            costEstimateLineCalculatorContext.SetMarkups
            (
                _markupResourceQuantitiesCalculator.GetQuantities
                (
                    costEstimateContext,
                    costEstimateLineCalculatorContext
                )
            );

            // Every processor's CanExecute is evaluated and exactly one must match: no match leads
            // to the exception below, and two or more make SingleOrDefault throw
            // InvalidOperationException.
            var costEstimateLineProcessor = _costEstimateLineProcessors.SingleOrDefault(p => p.CanExecute(costEstimateLineCalculatorContext));
            if (costEstimateLineProcessor == null)
            {
                throw new ExpertEstimationException("No Processor Found");
            }

            costEstimateLineProcessor.Process(context, itemContext, costEstimateLineCalculatorContext);
        }
    }
}
