/*
 * Turns the resource usage of the direct and overhead cost schedule items allocated to a cash-flow
 * activity into daily resource usage. The constructor indexes both sets of item results by id and
 * works out a cost schedule line number for each activity, which is used only to label project
 * messages. CalculateActivity builds a fresh result for each working day and fills it from the
 * direct and then the overhead allocations. Under QuantitiesOverTime, each day's quantity is its
 * period quantity spread evenly over the period's working days. Those daily quantities are then
 * summed and checked against the allocated item's quantity. Otherwise each day uses a quantity of
 * 1 and the activity's working-day count.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowResourceUsage
{
    public class ItemBasedCashFlowResourceUsageCalculator : BaseCashFlowResourceUsageCalculator
    {
        /// <summary>
        /// Direct and overhead results are kept apart so that each kind of allocation is looked up
        /// only among results of its own kind.
        /// </summary>
        private readonly Dictionary<Guid, ICostScheduleItemCalculationResult> _directItemResultsById;
        private readonly Dictionary<Guid, ICostScheduleItemCalculationResult> _overheadItemResultsById;
        /// <summary>
        /// Built from the activities given to the constructor; CalculateActivity reads it with the
        /// Dictionary indexer, so it expects each activity it handles to be one of those.
        /// </summary>
        private readonly Dictionary<Guid, int> _costScheduleLineNumberByActivityId;

        public ItemBasedCashFlowResourceUsageCalculator(ProjectScheduledCalculationContext scheduledCalculationContext, ICashFlowScenario scenario, IEnumerable<IActivity> activities,
                                                        ICalendar calendar, IDictionary<Guid, int> directCostLineNumbersByLineId, IDictionary<Guid, int> overheadCostLineNumbersByLineId,
                                                        IEnumerable<ICostScheduleItemCalculationResult> directCostScheduleItemCalculationResults,
                                                        IEnumerable<ICostScheduleItemCalculationResult> overheadCostScheduleItemCalculationResults, ConcurrentBag<ProjectMessage> projectMessages)
                : base(scheduledCalculationContext, scenario, activities, calendar, projectMessages)
        {
            _directItemResultsById = directCostScheduleItemCalculationResults.ToDictionaryWithCapacity(r => r.Id, r => r);
            _overheadItemResultsById = overheadCostScheduleItemCalculationResults.ToDictionaryWithCapacity(r => r.Id, r => r);
            // A direct allocation takes precedence over an overhead one, and only the first key of
            // the chosen allocations is used. An activity with neither kind of allocation gets
            // line number 0.
            _costScheduleLineNumberByActivityId = activities.ToDictionaryWithCapacity(a => a.Id, a => a.DirectCostAllocations.Any() ? GetAllocatedLineNumberOrZero(directCostLineNumbersByLineId, a.DirectCostAllocations.Keys.FirstOrDefault()) : a.OverheadCostAllocations.Any() ? GetAllocatedLineNumberOrZero(overheadCostLineNumbersByLineId, a.OverheadCostAllocations.Keys.FirstOrDefault()) : 0);
        }

        /// <summary>
        /// Returns 0 both for an empty id and for an id absent from the map, so building the lookup
        /// does not fail on unknown items.
        /// </summary>
        private int GetAllocatedLineNumberOrZero(IDictionary<Guid, int> lineNumberByItemId, Guid allocatedItemId)
        {
            return allocatedItemId == Guid.Empty
                ? 0
                : lineNumberByItemId.TryGetValue(allocatedItemId, out var lineNumber)
                    ? lineNumber
                    : 0;
        }

        protected override Dictionary<DateTime, IActivityResourceUsageDailyResult> CalculateActivity(IActivity activity)
        {
            // Get working hours
            var activityDateRange = new DateRangeModel(activity.StartDate, activity.FinishDate);
            // This count becomes the multiple in CalculateActivityResourceUsageForResult when the
            // method is not QuantitiesOverTime.
            int activityDuration = activityDateRange.GetTotalWorkingDays(Calendar.WorkingDays, NonWorkingDays, WorkingDayCache);
            if (activityDuration == 0)
            {
                // The activity is identified by its precomputed cost schedule line number, which
                // may be 0.
                ProjectMessages.Add(new CashFlowActivityWithNoWorkingDaysProjectMessage(_costScheduleLineNumberByActivityId[activity.Id], activity.Name, Scenario.Id, activity.Id));
                return new Dictionary<DateTime, IActivityResourceUsageDailyResult>();
            }

            // Aggregated item resources per working day
            var results = new Dictionary<DateTime, IActivityResourceUsageDailyResult>(activityDateRange.GetTotalCalendarDays());

            // Running sum of the daily quantities over all working days, updated only under
            // QuantitiesOverTime and checked after the loop.
            decimal totalByPeriodQuantity = 0M;
            foreach (var workingDate in activityDateRange.GetWorkingDays(Calendar.WorkingDays, NonWorkingDays, WorkingDayCache))
            {
                // A separate result per day, because the daily quantity can differ from one period
                // to the next.
                var activityResult = new ActivityResourceUsageDailyResult(activity.Id);

                // Outside QuantitiesOverTime every day uses a factor of 1.
                decimal dailyQuantity = 1;
                if (Scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime)
                {
                    var periodDateRange = GetPeriodDateRange(activity, workingDate);
                    int totalPeriodWorkingDays = periodDateRange.GetTotalWorkingDays(Calendar.WorkingDays, NonWorkingDays, WorkingDayCache);
                    // Quantities are keyed by the period's start date, and a null quantity counts
                    // as 0. For example, a period quantity of 10 over 5 working days gives 2 per
                    // day, and the 5 days add 10 to the total.
                    var periodQuantity = activity.Quantities[periodDateRange.StartDate] ?? 0;
                    dailyQuantity = totalPeriodWorkingDays == 0
                                        ? 0 //Avoid a divide by zero
                                        : periodQuantity / totalPeriodWorkingDays;
                    totalByPeriodQuantity += dailyQuantity;
                }

                // Calculate item resources for the activity
                // Direct item costs
                if (activity.DirectCostAllocations.Any())
                {
                    // Direct and overhead allocations both write into the same activityResult. An
                    // item id present in both keeps the overhead entry, because it is written
                    // last.
                    CalculateActivityResourceUsageForResult(activityResult, activity.DirectCostAllocations, _directItemResultsById, activityDuration, dailyQuantity);
                }

                // Overhead item costs
                if (activity.OverheadCostAllocations.Any())
                {
                    CalculateActivityResourceUsageForResult(activityResult, activity.OverheadCostAllocations, _overheadItemResultsById, activityDuration, dailyQuantity);
                }

                // Add the results for this particular date
                results[workingDate] = activityResult;
            }

            // Check quantities
            if (Scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime)
            {
                // Check we have allocated the total quantity
                if (activity.DirectCostAllocations.Any())
                {
                    // We can only have one allocation for a cash flow activity/item
                    var firstDirectCostAllocatedItemId = activity.DirectCostAllocations.Keys.FirstOrDefault();
                    // Only the first allocation is checked, and an item without a calculation
                    // result counts as a quantity of 0.
                    var itemResult = _directItemResultsById.TryGetValue(firstDirectCostAllocatedItemId, out var foundDirectItemResult) ? foundDirectItemResult : null;
                    // A missing result or a null Quantity both count as 0 in the comparison.
                    var itemQuantity = itemResult?.Quantity ?? 0;
                    // For example, an item quantity of 10 against a period total of 9.5 is not
                    // approximately zero, so the message reports both figures.
                    if (!(itemQuantity - totalByPeriodQuantity).IsApproxZero())
                    {
                        ProjectMessages.Add(new CashFlowActivityNotCompletelyAllocatedProjectMessage(_costScheduleLineNumberByActivityId[activity.Id], activity.Name, Scenario.Id, itemQuantity, totalByPeriodQuantity, activity.Id));
                    }
                }

                // Check we have allocated the total quantity
                if (activity.OverheadCostAllocations.Any())
                {
                    // We can only have one allocation for a cash flow activity/item
                    var firstOverheadCostAllocatedItemId = activity.OverheadCostAllocations.Keys.FirstOrDefault();
                    // An item without a calculation result counts as a quantity of 0.
                    var itemResult = _overheadItemResultsById.TryGetValue(firstOverheadCostAllocatedItemId, out var foundOverheadItemResult) ? foundOverheadItemResult : null;
                    // Checked against the same totalByPeriodQuantity as the direct allocation, so
                    // an activity with both kinds of allocation can raise two messages.
                    var itemQuantity = itemResult?.Quantity ?? 0;
                    if (!(itemQuantity - totalByPeriodQuantity).IsApproxZero())
                    {
                        ProjectMessages.Add(new CashFlowActivityNotCompletelyAllocatedProjectMessage(_costScheduleLineNumberByActivityId[activity.Id], activity.Name, Scenario.Id, itemQuantity, totalByPeriodQuantity, activity.Id));
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Fills activityResult with one entry per allocated item found in scheduleItems.
        /// Allocations without a calculation result are skipped silently.
        /// </summary>
        private void CalculateActivityResourceUsageForResult(IActivityResourceUsageDailyResult activityResult, IDictionary<Guid, decimal> scheduleItemAllocations,
                                                             Dictionary<Guid, ICostScheduleItemCalculationResult> scheduleItems, int activityDuration, decimal dailyPeriodQuantity)
        {
            // ToList takes a snapshot of the matching allocations before the loop runs.
            foreach (var itemAllocation in scheduleItemAllocations.Where(i => scheduleItems.ContainsKey(i.Key)).ToList())
            {
                var scheduleItemResult = scheduleItems[itemAllocation.Key];

                var itemRusd = new ItemResourceUsageDailyResult(scheduleItemResult.Id);
                // Only contributing items that are not effectively excluded get usage. Any other
                // item leaves itemRusd empty, and the empty check below drops it.
                if (scheduleItemResult.ItemType == ExpertEstimation.Enums.CostScheduleItemType.Contributing && !scheduleItemResult.IsEffectivelyExcluded)
                {
                    // Under QuantitiesOverTime the multiple is the item's quantity, or 1 when it
                    // is null. Otherwise it is the activity's working-day count, and the factor
                    // passed is the daily quantity.
                    var multiple = Scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime
                                        ? scheduleItemResult.Quantity ?? 1
                                        : activityDuration;
                    itemRusd.ResourceUsage.AddFactoredQuantities(new[] { scheduleItemResult.CostEstimateResourceUsage }, dailyPeriodQuantity, multiple, true);
                }

                // Don't add if empty
                if (itemRusd.ResourceUsage.IsEmpty() == false)
                {
                    // The key is the allocation id, which equals scheduleItemResult.Id because
                    // scheduleItems is keyed by result Id.
                    activityResult.ItemResultsByItemId[itemAllocation.Key] = itemRusd;
                }
            }
        }
    }
}
