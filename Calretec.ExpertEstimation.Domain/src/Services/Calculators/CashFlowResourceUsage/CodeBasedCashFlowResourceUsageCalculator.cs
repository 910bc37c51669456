/*
 * Turns the resource usage recorded for a code into daily resource usage for each cash-flow
 * activity tagged with that code. The constructor indexes the code allocation results by code id.
 * CalculateActivity counts the activity's working days and, when there are none, adds a project
 * message and returns an empty map. It also returns an empty map when the code is missing, unknown
 * or has no schedule item usage. Otherwise it builds one activity result from the code's schedule
 * items and maps every working day of the activity to that result.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator;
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
    public class CodeBasedCashFlowResourceUsageCalculator : BaseCashFlowResourceUsageCalculator
    {
        /// <summary>
        /// Keyed by CodeId, built once in the constructor and only read afterwards by
        /// CalculateActivity.
        /// </summary>
        private readonly Dictionary<Guid, ICodeAllocationResult> _codeAllocationResultsPerId;

        public CodeBasedCashFlowResourceUsageCalculator(ProjectScheduledCalculationContext scheduledCalculationContext, ICashFlowScenario scenario, IEnumerable<IActivity> activities,
                                                        ICalendar calendar, IEnumerable<ICodeAllocationResult> codeAllocationResults, ConcurrentBag<ProjectMessage> projectMessages)
                : base(scheduledCalculationContext, scenario, activities, calendar, projectMessages)
        {
            _codeAllocationResultsPerId = codeAllocationResults.ToDictionaryWithCapacity(r => r.CodeId, r => r);
        }

        protected override Dictionary<DateTime, IActivityResourceUsageDailyResult> CalculateActivity(IActivity activity)
        {
            // Get working hours
            var activityDateRange = new DateRangeModel(activity.StartDate, activity.FinishDate);
            // Uses the same calendar working days, NonWorkingDays and WorkingDayCache as the date
            // enumeration below, so the duration and the dated entries come from one definition of
            // a working day.
            int activityDuration = activityDateRange.GetTotalWorkingDays(Calendar.WorkingDays, NonWorkingDays, WorkingDayCache);
            if (activityDuration == 0)
            {
                // The message names the activity by ActivityNumber, while the item-based
                // calculator uses a cost schedule line number instead.
                ProjectMessages.Add(new CashFlowActivityWithNoWorkingDaysProjectMessage(activity.ActivityNumber, activity.Name, Scenario.Id, activity.Id));
                return new Dictionary<DateTime, IActivityResourceUsageDailyResult>();
            }

            // Get allocated resources
            if (activity.CodeId == null || activity.CodeId == Guid.Empty || _codeAllocationResultsPerId.ContainsKey((Guid)activity.CodeId) == false)
            {
                // No resources
                return new Dictionary<DateTime, IActivityResourceUsageDailyResult>();
            }

            // Aggregated activity/item resources
            var codeAllocationResult = _codeAllocationResultsPerId[(Guid)activity.CodeId];
            // A code whose allocation result holds no schedule item usage yields no dated entries
            // at all, not entries with empty results.
            if (codeAllocationResult.ScheduleItemResourceUsage.None())
            {
                return new Dictionary<DateTime, IActivityResourceUsageDailyResult>();
            }

            // Calculate item resources for the activity
            var activityResult = CalculateActivityResourceUsageForResult(codeAllocationResult, activity, activityDuration);

            // The same activityResult instance is the value for every working date, so changing
            // one day's entry changes every day of the activity.
            var results = activityDateRange.GetWorkingDays(Calendar.WorkingDays, NonWorkingDays, WorkingDayCache)
                .ToDictionaryWithCapacity(date => date, _ => activityResult);

            return results;
        }

        /// <summary>
        /// Builds one item entry per schedule item, passing a factor of 1 and the activity's
        /// working-day count as the multiple to AddFactoredQuantities.
        /// </summary>
        private IActivityResourceUsageDailyResult CalculateActivityResourceUsageForResult(ICodeAllocationResult codeAllocationResult, IActivity activity, int activityDuration)
        {
            var result = new ActivityResourceUsageDailyResult(activity.Id);
            // Items whose usage lists no resources are skipped before any calculation.
            foreach (var keyValuePair in codeAllocationResult.ScheduleItemResourceUsage.Where(siru => siru.Value.Resources.Any()))
            {
                var itemRusd = new ItemResourceUsageDailyResult(keyValuePair.Key);
                itemRusd.ResourceUsage.AddFactoredQuantities(new[] { keyValuePair.Value }, 1, activityDuration, true);

                // Items whose factored usage is still empty are left out, so ItemResultsByItemId
                // can end up empty.
                if (itemRusd.ResourceUsage.IsEmpty() == false)
                {
                    result.ItemResultsByItemId[keyValuePair.Key] = itemRusd;
                }
            }

            return result;
        }
    }
}
