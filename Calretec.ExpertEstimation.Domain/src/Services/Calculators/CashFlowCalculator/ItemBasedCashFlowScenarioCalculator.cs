/*
 * Posts daily costs and spreads income over each activity's calendar days. Income is spread per
 * direct cost schedule item, either evenly or by planned quantity. CalculateActivity resolves a
 * daily result for every date from start to finish, then for each day with resource usage for the
 * activity it posts item resource costs before computing income. Income is booked on the receipt
 * date, which is the claim date plus the scenario income delay. Claim income is booked on the
 * claim date, and accrual is spread across the span between the two. The base class's
 * WorkingDayCache memoizes working-day checks per date and is shared across all these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    /// <summary>
    /// Cash flow calculator that spreads income per direct cost schedule item, either evenly over
    /// the activity or by planned quantities.
    /// </summary>
    public class
        ItemBasedCashFlowScenarioCalculator : CashFlowScenarioCalculator<ItemBasedCashFlowScenarioCalculationContext>
    {
        public delegate ItemBasedCashFlowScenarioCalculator Factory();
        /// <summary>
        /// Holds no state of its own and forwards both deferred calculators to the base class.
        /// </summary>
        public ItemBasedCashFlowScenarioCalculator(IAdvancedDeferredIncomeCalculator advancedDeferredIncomeCalculator,
            IAdvancedDeferredCostCalculator advancedDeferredCostCalculator) : base(advancedDeferredIncomeCalculator,
            advancedDeferredCostCalculator)
        {
        }
        /// <summary>
        /// Writes costs and income into the shared resultsByDate entries rather than returning a
        /// value, so results accumulate across every activity run against the same dictionary.
        /// </summary>
        protected internal override void CalculateActivity(IActivity activity,
            IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate, ItemBasedCashFlowScenarioCalculationContext context)
        {
            var activityDateRange = new DateRangeModel(activity.StartDate, activity.FinishDate);
            // Counts only working days between start and finish. For example, a Monday-to-Sunday
            // activity with weekends off gives 5. This is the divisor for even-spread income.
            var activityDuration =
                activityDateRange.GetTotalWorkingDays(context.Calendar.WorkingDays, context.NonWorkingDays, WorkingDayCache);
            // ToArray resolves every daily result in the range, non-working days included, before
            // any cost or income is posted.
            var activityDates =
                DateTimeExtensions.DateIterator(activityDateRange.StartDate, activityDateRange.FinishDate)
                    .Select(date => GetDailyResultForDate(resultsByDate, date)).ToArray();
            foreach (var dailyResult in activityDates)
            {
                var date = dailyResult.PeriodEndDate;
                // Flags quantities planned on non-working days, since those days never contribute
                // income below; the flag does not stop processing.
                if (!WorkingDayCache.GetOrAdd(date, date1 => date1.IsWorkingDay(context.Calendar.WorkingDays, context.NonWorkingDays)) &&
                    context.Scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime &&
                    activity.Quantities.ContainsKey(date) &&
                    activity.Quantities[date].GetValueOrDefault() != decimal.Zero)
                {
                    // The activity must have an entry in CostScheduleLineNumberByActivityId,
                    // because the indexer is used directly when building the message.
                    context.ProjectMessages.Add(new CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage(
                        context.CostScheduleLineNumberByActivityId[activity.Id], activity.Name, date, activity.Id,
                        context.Scenario.Name, dailyResult.PeriodNumber));
                }

                // Unlike the code-based calculator, a day with no resource usage raises no income
                // even for a working day.
                if (!context.ResourceUsageResults.TryGetValue(date, out var todayResults) ||
                    !todayResults.ActivityResultsByActivityId.TryGetValue(activity.Id, out var activityResults))
                    continue;
                // No working-day check guards this call, so costs are posted on any day that has
                // usage for the activity, including non-working days.
                CalculateActivityResourceUsageForResult(activity, activityResults, dailyResult, resultsByDate,
                    context.CalculatedResourceResults, context);
                // Runs only on days with usage; the working-day filter for income is applied
                // inside the call.
                CalculateIncomeForResult(activity, dailyResult, resultsByDate, activity.DirectCostAllocations,
                    context.DirectItemsById, activityDuration, context.ScenarioOptions.IncomeDelay, context);
            }
        }

        /// <summary>
        /// For each item and resource used that day, it resolves a payment date and cost delay. It
        /// then posts the usage cost and the escalation value through the base-class helpers.
        /// </summary>
        private void CalculateActivityResourceUsageForResult(IActivity activity,
            IActivityResourceUsageDailyResult activityResourceUsageResults,
            ICashFlowScenarioDailyResult todaysResult, IDictionary<DateTime, CashFlowScenarioDailyResult> dailyResults,
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults, ICashFlowScenarioCalculationContext context)
        {
            foreach (var itemResourceUsageDailyResults in activityResourceUsageResults.ItemResultsByItemId)
            {
                var itemId = itemResourceUsageDailyResults.Key;

                // Each entry maps a resource id to the quantity of it used by the item on this
                // day.
                foreach (var itemResourceUsage in itemResourceUsageDailyResults.Value.ResourceUsage.ResourceQuantities)
                {
                    // A resource is costed only when it has both a calculated result and a payment
                    // lag model; others are silently ignored.
                    var checkForResource = calculatedResourceResults.TryGetValue(itemResourceUsage.Key, out var resource);
                    var checkForCost = context.CostPaymentLagItemCalculationModelsById.TryGetValue(itemResourceUsage.Key, out var cost);

                    // Both lookups must succeed; the null-forgiving operators below depend on this
                    // check.
                    if (checkForResource && checkForCost)
                    {
                        // The payment date is derived from the resource and this day's period end
                        // date, not from the raw usage date.
                        var periodEndDate =
                            PaymentDateResolver.GetResourceTypePaymentDate(resource!.Id, todaysResult.PeriodEndDate, context);
                        var costDelay = cost!.CostDelay;
                        ItemDelayResourceUsage(activity, itemId, todaysResult, dailyResults,
                            calculatedResourceResults[itemResourceUsage.Key],
                            itemResourceUsage.Value, costDelay, periodEndDate);
                        // Escalation is posted with the same cost delay and payment date as the
                        // usage cost, so both land consistently.
                        ItemDelayEscalationValue(activity, itemId, resource.Id, todaysResult, dailyResults, costDelay,
                            periodEndDate, context);
                    }
                }
            }
        }

        /// <summary>
        /// Posts nothing when the day has no claim date or the shared check rejects it.
        /// </summary>
        private void CalculateIncomeForResult(IActivity activity, ICashFlowScenarioDailyResult dailyResult,
            IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
            IDictionary<Guid, decimal> directCostAllocations,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            int activityDuration, int incomeDelayInDays, ItemBasedCashFlowScenarioCalculationContext context)
        {
            var progressClaimDate = context.ProgressClaimDateResolver.ResolveDate(context.Scenario, context.Calendar, dailyResult);
            if (progressClaimDate is null)
                return;

            // Stops income for days past the last progress claim when the shared check says so.
            if (CheckForCostsAfterLastProgressClaimDate(context, progressClaimDate)) return;

            // The null-forgiving access is valid because a null claim date has already returned.
            var calculatedIncomeDate = progressClaimDate!.Value;
            // For example, a claim on 31 March with an income delay of 30 gives receipt on 30
            // April; a negative delay moves receipt earlier.
            var actualIncomeDate = calculatedIncomeDate.AddDays(incomeDelayInDays);
            // The receipt-date result gets IncomePerScheduleItem.
            var resultToApplyIncome = GetDailyResultForDate(cashFlowDailyResults, actualIncomeDate);
            // The claim-date result gets ClaimIncomePerScheduleItem; the two are the same object
            // when the delay is zero.
            var resultToApplyClaimIncome = GetDailyResultForDate(cashFlowDailyResults, calculatedIncomeDate);
            // Non-working days add no income, keeping shares consistent with the working-day
            // divisors.
            if(WorkingDayCache.GetOrAdd(dailyResult.PeriodEndDate,
                   date => date.IsWorkingDay(context.Calendar.WorkingDays, context.NonWorkingDays)))
                TotalIncomeFromAllocatedScheduleItems(activity, dailyResult, directCostAllocations, directItemsById,
                    activityDuration,
                    resultToApplyIncome, resultToApplyClaimIncome, context, calculatedIncomeDate, actualIncomeDate,
                    cashFlowDailyResults);
        }

        /// <summary>
        /// Adds one day's income share for each eligible allocated item to the receipt, claim and
        /// accrual results.
        /// </summary>
        private void TotalIncomeFromAllocatedScheduleItems(IActivity activity, ICashFlowScenarioDailyResult dailyResult,
            IDictionary<Guid, decimal> directCostAllocations,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            int activityDuration, ICashFlowScenarioDailyResult resultToApplyIncome,
            ICashFlowScenarioDailyResult resultToApplyClaimIncome, ItemBasedCashFlowScenarioCalculationContext context, DateTime progressClaimDate, DateTime actualIncomeDate,
            IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults)
        {
            // For example, if the claim is on 31 March and receipt falls 10 days earlier on 21
            // March, the span runs from 21 March to 31 March.
            var startDate = GetMinimumAccrualDate(progressClaimDate, actualIncomeDate);
            var endDate = GetMaximumAccrualDate(progressClaimDate, actualIncomeDate);
            var dailyResults =
                DateTimeExtensions.DateIterator(startDate, endDate)
                    .Select(date => GetDailyResultForDate(cashFlowDailyResults, date)).ToArray();
            // Equal dates count as forward income, so a zero delay never negates accrual.
            var isReverseIncome = actualIncomeDate < progressClaimDate;
            // Only the allocation keys are read here to select items; the allocated amounts are
            // not used.
            foreach (var itemId in directCostAllocations)
            {
                // Items missing from the lookup or lacking item or spread results are skipped.
                if (!directItemsById.TryGetValue(itemId.Key, out var item) ||
                    item.ItemResult is null ||
                    item.SpreadResult is null)
                    continue;
                // Rate-only items are never spread as income here.
                if (item.ItemResult!.ItemType == CostScheduleItemType.RateOnly)
                {
                    continue;
                }
                // The out value depends on the scenario's calculation method.
                CalculateIncomeFromItem(activity, activityDuration, context, dailyResult, item, out var incomeFromItem);
                // Income goes to the receipt date, claim income to the claim date, accrual across
                // the span between them.
                var incomeFromItemToAdd = resultToApplyIncome.IncomePerScheduleItem.GetOrAdd(itemId.Key, _ => decimal.Zero);
                    // Adding to the existing value accumulates income from every activity and day
                    // whose claim resolves to the same receipt date.
                    resultToApplyIncome.IncomePerScheduleItem[itemId.Key] =
                        incomeFromItemToAdd + incomeFromItem;
                    // Negative income delay places receipt before the claim, so the accrued value
                    // is negated.
                    var accruedIncomeValue = isReverseIncome ? incomeFromItem * -1 : incomeFromItem;
                    // Each daily result in the accrual span receives this item's accrued value.
                    ApplyAccruedIncomeForScheduleItem(dailyResults, itemId.Key, accruedIncomeValue);
                    var claimIncome = resultToApplyClaimIncome.ClaimIncomePerScheduleItem.GetOrAdd(itemId.Key, _ => decimal.Zero);
                    // Claim income uses the same un-negated amount as receipt income, even when
                    // accrual is reversed.
                    resultToApplyClaimIncome.ClaimIncomePerScheduleItem[itemId.Key] =
                        claimIncome + incomeFromItem;
            }
        }

        /// <summary>
        /// Produces the income for one item on one working day.
        /// </summary>
        private void CalculateIncomeFromItem(IActivity activity, int activityDuration,
            ItemBasedCashFlowScenarioCalculationContext context, ICashFlowScenarioDailyResult dailyResult,
            IDirectCostScheduleItemForCashFlowCalculations item,
            out decimal incomeFromItem)
        {
            // Quantity over time: the period's quantity share of the item quantity, split across
            // the period's working days.
            if (context.Scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime)
            {
                // Uses the claim period containing this day, not the whole activity, as the base
                // for the quantity share.
                var periodDateRange = GetPeriodDateRange(activity, dailyResult, context);
                var workingDaysInPeriod =
                    periodDateRange.GetTotalWorkingDays(context.Calendar.WorkingDays, context.NonWorkingDays, WorkingDayCache);
                // For example, a period quantity of 50 over 5 working days, with an item quantity
                // of 200, gives 50 / 5 / 200 = 0.05. A missing period quantity gives zero. A
                // missing item quantity divides by 1. The period start date must be a key in
                // Quantities, and zero working days or a zero item quantity throws.
                var quantityDifferenceRatioForPeriod =
                    (activity.Quantities[periodDateRange.StartDate] ?? 0) / workingDaysInPeriod /
                    (item.ItemResult!.Quantity ?? 1);
                // Continuing the example, a sell total of 10,000 gives 500 per working day; a null
                // sell total gives zero income.
                incomeFromItem = (item.SpreadResult!.SellTotal ?? 0) * quantityDifferenceRatioForPeriod;
            }
            else
            {
                // Even spread: sell total over the activity's working days; zero working days
                // would throw.
                incomeFromItem = (item.SpreadResult!.SellTotal ?? 0) / activityDuration;
            }
        }
    }
}
