/*
 * Runs each direct cost schedule item through the cost element processor, after building a
 * per-item context from the shared calculation context. Progress is logged at Verbose level once
 * at the start and then about every hundred items.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor;
using Calretec.ExpertEstimation.Enums;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public class CodeAllocationCalculatorCalculateDirectCostItems : CalculateCodeAllocationCalculatorStep
    {
        private readonly ICodeSetScheduleItemCalculatorContextBuilder _codeSetScheduleItemCalculatorContextBuilder;
        private readonly ICostScheduleItemCostElementProcessor _costScheduleItemCostElementProcessor;

        public CodeAllocationCalculatorCalculateDirectCostItems(
            ICodeSetScheduleItemCalculatorContextBuilder codeSetScheduleItemCalculatorContextBuilder, 
            ICostScheduleItemCostElementProcessor costScheduleItemCostElementProcessor
        )
        {
            _codeSetScheduleItemCalculatorContextBuilder = codeSetScheduleItemCalculatorContextBuilder;
            _costScheduleItemCostElementProcessor = costScheduleItemCostElementProcessor;
        }

        protected override void ExecuteStep(ICodeSetResourceUsageCalculatorContext context)
        {
            Log.Verbose("CodeSetResourceUsage - Calculate - {dcsItemsToCalculateCount} Direct Schedule Items to Calculate",
                context.DirectCostScheduleItemsById.Count);

            // This countdown is used only for progress logging; it starts at the item count and
            // drops by one for each item.
            var remainingDCSItemsToCalculate = context.DirectCostScheduleItemsById.Count;
            foreach (var dsi in context.DirectCostScheduleItemsById.Values)
            {
                // Each item gets a fresh item context built as a direct cost schedule entry, and
                // the shared context is passed to both the builder and the processor, so results
                // build up there.
                var directCostItemContext =
                    _codeSetScheduleItemCalculatorContextBuilder.Build(CostScheduleType.DirectCostSchedule, dsi, context);

                _costScheduleItemCostElementProcessor.Process(context, directCostItemContext);
                // The postfix decrement tests the count before lowering it but logs it after: with
                // 250 items the tests run from 250 down to 1, so logging happens at the tests of
                // 200 and 100 and prints 199 and 99.
                if (remainingDCSItemsToCalculate-- % 100 == 0)
                {
                    Log.Verbose("CodeSetResourceUsage - Calculate - {remainingDCSItemsToCalculate} Direct Schedule Items remaining to Calculate", remainingDCSItemsToCalculate);
                }
            }
        }

        public override CodeAllocationCalculatorStep Step => CodeAllocationCalculatorStep.CalculateDirectCostItems;
    }
}
