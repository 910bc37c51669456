/*
 * Hands every overhead cost schedule item in the shared resource usage context to the cost element
 * processor, which does the allocation work. A new item context is built for each item from the
 * run context, so items share only that run context. Progress goes to the verbose log as a
 * countdown of remaining items.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor;
using Calretec.ExpertEstimation.Enums;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    /// <summary>
    /// Calculate-stage step that mirrors the direct cost step for overhead schedule items, building
    /// each item context with the Overhead schedule type.
    /// </summary>
    public class CodeAllocationCalculatorCalculateOverheadCostItems : CalculateCodeAllocationCalculatorStep
    {
        private readonly ICodeSetScheduleItemCalculatorContextBuilder _codeSetScheduleItemCalculatorContextBuilder;
        private readonly ICostScheduleItemCostElementProcessor _costScheduleItemCostElementProcessor;

        public CodeAllocationCalculatorCalculateOverheadCostItems(
            ICodeSetScheduleItemCalculatorContextBuilder codeSetScheduleItemCalculatorContextBuilder,
            ICostScheduleItemCostElementProcessor costScheduleItemCostElementProcessor
        )
        {
            _codeSetScheduleItemCalculatorContextBuilder = codeSetScheduleItemCalculatorContextBuilder;
            _costScheduleItemCostElementProcessor = costScheduleItemCostElementProcessor;
        }

        /// <summary>
        /// An empty OverheadCostScheduleItemsById dictionary logs a count of zero and processes
        /// nothing.
        /// </summary>
        protected override void ExecuteStep(ICodeSetResourceUsageCalculatorContext context)
        {
            Log.Verbose("CodeSetResourceUsage - Calculate - {ohcsItemsToCalculateCount} Overhead Schedule Items to Calculate",
                context.OverheadCostScheduleItemsById.Count);

            // Same countdown as the direct cost step. With 100 items, the first iteration logs 99.
            var remainingOHCSItemsToCalculate = context.OverheadCostScheduleItemsById.Count;
            foreach (var ohcsi in context.OverheadCostScheduleItemsById.Values)
            {
                var overheadCostScheduleItemContext =
                    _codeSetScheduleItemCalculatorContextBuilder.Build(CostScheduleType.OverheadCostSchedule, ohcsi, context);

                // Items are processed one at a time in the dictionary's enumeration order, and
                // this step keeps no per-item result of its own.
                _costScheduleItemCostElementProcessor.Process(context, overheadCostScheduleItemContext);
                // With 300 items, the pre-decrement values 300, 200 and 100 pass this check, so
                // the logged counts are 299, 199 and 99.
                if (remainingOHCSItemsToCalculate-- % 100 == 0)
                {
                    Log.Verbose("CodeSetResourceUsage - Calculate - {remainingOHCSItemsToCalculate} Overhead Schedule Items remaining to Calculate", remainingOHCSItemsToCalculate);
                }
            }
        }

        /// <summary>
        /// This value differs from the direct cost step's value, although the two ExecuteStep
        /// bodies differ only in the dictionary and schedule type they use.
        /// </summary>
        public override CodeAllocationCalculatorStep Step => CodeAllocationCalculatorStep.CalculateOverheadCostItems;
    }
}
