using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ParentCostScheduleItemIncome;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.TopLevelSellRate
{
    public class TopLevelResourceSellRateCalculator : ITopLevelResourceSellRateCalculator
    {
        private readonly IScheduleItemHelper _scheduleItemHelper;
        private readonly ICodeSetResourceUsageResourceEffectiveSellRateCalculator _sellRateCalculator;
        private readonly IParentCostScheduleItemIncomeProcessor _scheduleItemIncomeProcessor;

        public TopLevelResourceSellRateCalculator(
            ICodeSetResourceUsageResourceEffectiveSellRateCalculator sellRateCalculator,
            IParentCostScheduleItemIncomeProcessor scheduleItemIncomeProcessor,
            IScheduleItemHelper scheduleItemHelper)
        {
            _scheduleItemHelper = scheduleItemHelper;
            _sellRateCalculator = sellRateCalculator;
            _scheduleItemIncomeProcessor = scheduleItemIncomeProcessor;
        }

        /// <summary>
        /// Returns null instead of rates when the item is hidden, has no spread result while
        /// spread-based, or has a zero estimated total.
        /// </summary>
        public IDictionary<Guid, decimal> GenerateTopLevelResourceSellRates(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext)
        {
            // Hidden items are skipped only for direct cost schedules; overhead items go on even
            // when hidden.
            if (itemContext.CostScheduleType == CostScheduleType.DirectCostSchedule && _scheduleItemHelper.IsCostScheduleItemHidden(context, itemContext.DirectScheduleItem))
            {
                return null;
            }

            // When the code set is spread-based, rates need a spread result, so an unspread item
            // yields nothing.
            if (itemContext.SpreadResult == null && context.CodeSet.ValuesCalculatedBasedOnSpreadResults)
            {
                return null;
            }

            // A null total counts as zero, so items with no estimate also go to parent income
            // processing and get no rates of their own.
            if (itemContext.ScheduleItemCalculationModel.CostEstimateEstimatedTotal.GetValueOrDefault() == 0M)
            {
                // process parent item with 0 value
                _scheduleItemIncomeProcessor.ProcessParentCostScheduleItemIncome(context, itemContext);
                return null;
            }

            // Only reached once the item is visible, spread where required, and has a nonzero
            // total.
            return _sellRateCalculator.Calculate(context, itemContext.ScheduleItemCalculationModel, itemContext.SpreadResult);
        }
    }
}
