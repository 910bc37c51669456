/*
 * Spreads the cash flow of activities that carry an allocation code across daily scenario results
 * keyed by date. For each day in an activity's range it books resource costs when that day has
 * resource usage for the activity and is a working day. It then books the activity's share of
 * coded income for that day. Costs move to payment dates through PaymentDateResolver, and income
 * moves to the progress claim date plus the scenario's income delay. Working-day checks share the
 * base class's WorkingDayCache, so each date is tested against the calendar once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    /// <summary>
    /// Adds income taken from code allocation results to the base scenario calculator; its only
    /// override is CalculateActivity.
    /// </summary>
    public class
        CodeBasedCashFlowScenarioCalculator : CashFlowScenarioCalculator<CodeBasedCashFlowCalculationContext>
    {
        public delegate CodeBasedCashFlowScenarioCalculator Factory();
        public CodeBasedCashFlowScenarioCalculator(IAdvancedDeferredIncomeCalculator advancedDeferredIncomeCalculator,
            IAdvancedDeferredCostCalculator advancedDeferredCostCalculator) : base(advancedDeferredIncomeCalculator,
            advancedDeferredCostCalculator)
        {
        }

        protected internal override void CalculateActivity(IActivity activity,
            IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate,
            CodeBasedCashFlowCalculationContext context)
        {
            var activityDateRange = new DateRangeModel(activity.StartDate, activity.FinishDate);
            // Duration counts working days only, so the per-day income share below is divided by
            // working days, not calendar days.
            var activityDuration = activityDateRange.GetTotalWorkingDays(context.Calendar.WorkingDays,
                context.NonWorkingDays, WorkingDayCache);
            // An activity without a code, or whose code has no allocation result, produces neither
            // cost nor income.
            if (activity.CodeId is null || activity.CodeId == Guid.Empty ||
                !context.CodeAllocationResultsPerId.ContainsKey((Guid) activity.CodeId))
                return;
            // Materialised so the daily result for each date in the activity's range is fetched
            // once, before the loop.
            var activityDates =
                DateTimeExtensions.DateIterator(activityDateRange.StartDate, activityDateRange.FinishDate)
                    .Select(date => GetDailyResultForDate(resultsByDate, date)).ToArray();
            var codeAllocationResult = context.CodeAllocationResultsPerId[(Guid) activity.CodeId];
            foreach (var progressClaimDailyResult in activityDates)
            {
                // Days without resource usage for this activity add no costs, but still take
                // their income share.
                var date = progressClaimDailyResult.PeriodEndDate;
                // Costs are booked only when all three hold: usage was recorded for that date, it
                // has an entry for this activity, and the date is a working day.
                if (context.ResourceUsageResults.TryGetValue(progressClaimDailyResult.PeriodEndDate,
                        out var todayResults) &&
                    todayResults.ActivityResultsByActivityId.TryGetValue(activity.Id, out var activityResults) &&
                    WorkingDayCache.GetOrAdd(date,
                        date1 => date1.IsWorkingDay(context.Calendar.WorkingDays, context.NonWorkingDays)))
                    CalculateActivityResourceUsageForResult(activity, activityResults, progressClaimDailyResult,
                        resultsByDate,
                        context.CalculatedResourceResults, context);
                // Income is attempted for every day. CalculateIncomeForResult adds the per-day
                // share only on working days, but it still calls AccrueResultIncome on the others.
                CalculateIncomeForResult(progressClaimDailyResult, resultsByDate, codeAllocationResult,
                    activityDuration, context.ScenarioOptions.IncomeDelay, context);
            }
        }

        private void CalculateActivityResourceUsageForResult(IActivity activity,
            IActivityResourceUsageDailyResult activityResourceUsageResults,
            ICashFlowScenarioDailyResult todaysResult, IDictionary<DateTime, CashFlowScenarioDailyResult> dailyResults,
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults,
            ICashFlowScenarioCalculationContext context)
        {
            foreach (var itemResourceUsageDailyResults in activityResourceUsageResults.ItemResultsByItemId)
            {
                var itemId = itemResourceUsageDailyResults.Key;
                // A resource is costed only if it has both a calculated result and a cost payment
                // lag model. Any other resource is skipped without error.
                foreach (var resourceQuantity in itemResourceUsageDailyResults.Value.ResourceUsage
                    .ResourceQuantities.Where(rq => calculatedResourceResults.ContainsKey(rq.Key) &&
                                                    context.CostPaymentLagItemCalculationModelsById.ContainsKey(
                                                        rq.Key)))
                {
                    var elementId = resourceQuantity.Key;
                    var quantity = resourceQuantity.Value;
                    var resource = calculatedResourceResults[elementId];
                    // The cost lands on the resource's next processing date rather than on the
                    // usage date, and costDelay is passed along with that date.
                    var periodEndDate =
                        PaymentDateResolver.GetResourceTypePaymentDate(resource.Id, todaysResult.PeriodEndDate, context);
                    var costDelay = context.CostPaymentLagItemCalculationModelsById[elementId].CostDelay;
                    ItemDelayResourceUsage(activity, itemId, todaysResult, dailyResults,
                        calculatedResourceResults[elementId], quantity, costDelay, periodEndDate);
                    ItemDelayEscalationValue(activity, itemId, resource.Id, todaysResult, dailyResults, costDelay,
                        periodEndDate, context);
                }
            }
        }

        private void CalculateIncomeForResult(ICashFlowScenarioDailyResult dailyResult,
            IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
            ICodeAllocationResult codeAllocationResult, int activityDuration, int incomeDelayInDays,
            CodeBasedCashFlowCalculationContext context)
        {
            // A day with no resolvable progress claim date earns no income at all.
            var progressClaimDate = context.ProgressClaimDateResolver.ResolveDate(context.Scenario, context.Calendar, dailyResult);
            if (progressClaimDate is null)
                return;

            if (CheckForCostsAfterLastProgressClaimDate(context, progressClaimDate)) return;

            var calculatedIncomeDate = progressClaimDate!.Value;
            // The delay is in calendar days and may be negative. For example, a claim on day D
            // with a delay of 30 pays the income on day D+30.
            var actualIncomeDate = calculatedIncomeDate.AddDays(incomeDelayInDays);
            var resultToApplyIncome = GetDailyResultForDate(cashFlowDailyResults, actualIncomeDate);
            var resultToApplyClaimIncome = GetDailyResultForDate(cashFlowDailyResults, calculatedIncomeDate);
            var directCostScheduleItemIncomeResults =
                new Dictionary<Guid, decimal>();
            // Only working days take an income share, which matches activityDuration counting only
            // working days.
            if(WorkingDayCache.GetOrAdd(dailyResult.PeriodEndDate, 
                   date => date.IsWorkingDay(context.Calendar.WorkingDays, context.NonWorkingDays)))
                TotalIncomeFromAllocatedScheduleItems(codeAllocationResult, activityDuration,
                    resultToApplyIncome, resultToApplyClaimIncome, calculatedIncomeDate, actualIncomeDate,
                    cashFlowDailyResults);
            AccrueResultIncome(cashFlowDailyResults, calculatedIncomeDate, actualIncomeDate, resultToApplyIncome,
                directCostScheduleItemIncomeResults);
        }

        private void TotalIncomeFromAllocatedScheduleItems(ICodeAllocationResult codeAllocationResult,
            int activityDuration, ICashFlowScenarioDailyResult resultToApplyIncome,
            ICashFlowScenarioDailyResult resultToApplyClaimIncome, DateTime progressClaimDate, DateTime actualIncomeDate,
            IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults)
        {
            // Accrual runs from whichever of the claim and payment dates comes first, so a
            // negative delay still gives a forward range.
            var startDate = GetMinimumAccrualDate(progressClaimDate, actualIncomeDate);
            var endDate = GetMaximumAccrualDate(progressClaimDate, actualIncomeDate);
            var dailyResults =
                DateTimeExtensions.DateIterator(startDate, endDate)
                    .Select(date => GetDailyResultForDate(cashFlowDailyResults, date)).ToArray();
            // With a negative delay the income arrives before the claim, so the accrual over the
            // range is booked as negative.
            var isReverseIncome = actualIncomeDate < progressClaimDate;
            foreach (var result in codeAllocationResult.IncomePerScheduleItem)
            {
                // Even split per working day: 1000 allocated to an item over a 5-working-day
                // activity gives 200 per working day.
                var incomeFromItem = result.Value / activityDuration;
                // The share is added, not assigned, so amounts from several days and activities
                // accumulate on the payment date. The same amount is also added as claim income on
                // the claim date.
                var incomeFromItemToAdd = resultToApplyIncome.IncomePerScheduleItem.GetOrAdd(result.Key, _ => decimal.Zero);
                resultToApplyIncome.IncomePerScheduleItem[result.Key] =
                    incomeFromItemToAdd + incomeFromItem;
                var accruedIncomeValue = isReverseIncome ? incomeFromItem * -1 : incomeFromItem;
                ApplyAccruedIncomeForScheduleItem(dailyResults, result.Key, accruedIncomeValue);
                var claimIncome = resultToApplyClaimIncome.ClaimIncomePerScheduleItem.GetOrAdd(result.Key, _ => decimal.Zero);
                resultToApplyClaimIncome.ClaimIncomePerScheduleItem[result.Key] =
                    claimIncome + incomeFromItem;
            }
        }
    }
}
