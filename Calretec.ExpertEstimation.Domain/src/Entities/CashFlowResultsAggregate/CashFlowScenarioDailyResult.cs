/*
 * Holds one period's cash flow figures: cost and escalation totals per resource type, income per
 * schedule item and per advanced deferred income, and resource usage and escalation per activity.
 * The long constructor takes every figure, and the shorter ones chain into it with zeros and
 * nulls. Totals and per-schedule-item usage are worked out from the stored dictionaries on every
 * read, so they follow any change made to those dictionaries. ClearStoredResults empties the
 * stored figures in place so the same instance can be filled again.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    /// <summary>
    /// The cash flow of one day (period) of the active scenario: costs by resource type, income per
    /// schedule item and per advanced deferred income, resource usage and escalation per
    /// activity. Totals are worked out from those on each read.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioDailyResultSurrogate))]
    public class CashFlowScenarioDailyResult : Entity, ICashFlowScenarioDailyResult, IGetPersisted
    {
        /// <summary>
        /// Period 0 with default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public CashFlowScenarioDailyResult() : this(0, default(DateTime))
        {
        }

        public CashFlowScenarioDailyResult(DateTime periodEndDate) : this(0, periodEndDate)
        {
        }

        /// <summary>
        /// Only the period number and date are set; every amount starts at zero and every
        /// dictionary starts empty.
        /// </summary>
        public CashFlowScenarioDailyResult(int periodNumber, DateTime periodEndDate)
            : this(periodNumber, null, null, null, periodEndDate, 0m, 0m, 0m, null, null, null, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// The dictionaries given are kept as they are; a null one is replaced by an empty one.
        /// </summary>
        public CashFlowScenarioDailyResult(int periodNumber,
            IDictionary<Guid, ICashFlowScenarioResourceUsagePerActivity> resourceUsagePerActivity,
            Dictionary<ResourceType, decimal> resourceTypeTotals,
            Dictionary<ResourceType, decimal> accruedResourceTypeTotals,
            DateTime periodEndDate,
            decimal periodDelta,
            decimal cumulativeTotal,
            decimal advancedDeferredCosts,
            Dictionary<Guid, decimal> incomePerScheduleItem,
            Dictionary<Guid, decimal> claimIncomePerScheduleItem,
            Dictionary<Guid, decimal> accruedIncomePerScheduleItem,
            Dictionary<Guid, decimal> incomePerAdvancedDeferredIncome,
            Dictionary<Guid, decimal> claimIncomePerAdvancedDeferredIncome,
            Dictionary<Guid, decimal> accruedIncomePerAdvancedDeferredIncome,
            Dictionary<ResourceType, decimal> escalationResourceTypeTotals,
            Dictionary<ResourceType, decimal> escalationAccruedResourceTypeTotals,
            IDictionary<Guid, ICashFlowScenarioActivityEscalationValue> escalationValuePerActivity)
        {
            PeriodNumber = periodNumber;
            PeriodEndDate = periodEndDate;
            PeriodDelta = periodDelta;
            CumulativeTotal = cumulativeTotal;
            AdvancedDeferredCosts = advancedDeferredCosts;
            ResourceUsagePerActivity = resourceUsagePerActivity ?? new Dictionary<Guid, ICashFlowScenarioResourceUsagePerActivity>();
            ResourceTypeTotals = resourceTypeTotals ?? new Dictionary<ResourceType, decimal>();
            AccruedResourceTypeTotals = accruedResourceTypeTotals ?? new Dictionary<ResourceType, decimal>();
            IncomePerScheduleItem = incomePerScheduleItem ?? new Dictionary<Guid, decimal>();
            ClaimIncomePerScheduleItem = claimIncomePerScheduleItem ?? new Dictionary<Guid, decimal>();
            AccruedIncomePerScheduleItem = accruedIncomePerScheduleItem ?? new Dictionary<Guid, decimal>();
            IncomePerAdvancedDeferredIncome = incomePerAdvancedDeferredIncome ?? new Dictionary<Guid, decimal>();
            ClaimIncomePerAdvancedDeferredIncome = claimIncomePerAdvancedDeferredIncome ?? new Dictionary<Guid, decimal>();
            AccruedIncomePerAdvancedDeferredIncome = accruedIncomePerAdvancedDeferredIncome ?? new Dictionary<Guid, decimal>();
            EscalationResourceTypeTotals = escalationResourceTypeTotals ?? new Dictionary<ResourceType, decimal>();
            EscalationAccruedResourceTypeTotals = escalationAccruedResourceTypeTotals ?? new Dictionary<ResourceType, decimal>();
            EscalationValuePerActivity = escalationValuePerActivity ?? new Dictionary<Guid, ICashFlowScenarioActivityEscalationValue>();
        }

        /// <summary>
        /// Unlike the end date, the period number can be set after construction.
        /// </summary>
        public int PeriodNumber { get; set; }
        /// <summary>
        /// Fixed at construction; CashFlowResults orders its daily results by this value.
        /// </summary>
        public DateTime PeriodEndDate { get; }

        public IDictionary<ResourceType, decimal> ResourceTypeTotals { get; }
        public IDictionary<ResourceType, decimal> AccruedResourceTypeTotals { get; }
        public IDictionary<ResourceType, decimal> EscalationResourceTypeTotals { get; }
        public IDictionary<ResourceType, decimal> EscalationAccruedResourceTypeTotals { get; }

        /// <summary>
        /// The cost of the period: its resource type totals added up.
        /// </summary>
        public decimal TotalCost => ResourceTypeTotals.Values.Sum();

        /// <summary>
        /// The income of the period from the schedule items.
        /// </summary>
        public decimal TotalIncome => IncomePerScheduleItem.Values.Sum();

        /// <summary>
        /// Sums only the schedule item accruals; the accrued income per advanced deferred income is
        /// not included. For example, accruals of 100 and 50 give 150.
        /// </summary>
        public decimal AccruedIncome => AccruedIncomePerScheduleItem.Values.Sum();

        /// <summary>
        /// These three amounts are stored as given and are not derived from or checked against the
        /// dictionaries.
        /// </summary>
        public decimal PeriodDelta { get; set; }
        public decimal CumulativeTotal { get; set; }
        public decimal AdvancedDeferredCosts { get; set; }

        /// <summary>
        /// For example, resource type totals of 600 and 400 with advanced deferred costs of 200
        /// give 1000 + 200 = 1200.
        /// </summary>
        public decimal TotalCostIncludingAdvancedDeferredCosts => TotalCost + AdvancedDeferredCosts;

        /// <summary>
        /// These three per-income dictionaries feed neither TotalIncome nor AccruedIncome.
        /// </summary>
        public IDictionary<Guid, decimal> IncomePerAdvancedDeferredIncome { get; }
        public IDictionary<Guid, decimal> ClaimIncomePerAdvancedDeferredIncome { get; }
        public IDictionary<Guid, decimal> AccruedIncomePerAdvancedDeferredIncome { get; }

        public IDictionary<Guid, decimal> IncomePerScheduleItem { get; }
        public IDictionary<Guid, decimal> ClaimIncomePerScheduleItem { get; }
        public IDictionary<Guid, decimal> AccruedIncomePerScheduleItem { get; }

        /// <summary>
        /// Keyed by activity id; the summarised and per-schedule-item usages below are all derived
        /// from these entries.
        /// </summary>
        public IDictionary<Guid, ICashFlowScenarioResourceUsagePerActivity> ResourceUsagePerActivity { get; }

        /// <summary>
        /// Escalation per activity is stored here; the period's escalation totals by resource type
        /// are kept separately and not derived from it.
        /// </summary>
        public IDictionary<Guid, ICashFlowScenarioActivityEscalationValue> EscalationValuePerActivity { get; }

        /// <summary>
        /// The resources paid for in the period by all activities, built anew on each read.
        /// </summary>
        public ResourceUsage SummarisedCostResourceUsage => new ResourceUsage(ResourceUsagePerActivity.Values.Select(a => a.CostResourceUsage));

        /// <summary>
        /// Same as the cost summary but over accrued usage; a new object is built on every read, so
        /// changing it does not change the stored usage.
        /// </summary>
        public ResourceUsage SummarisedAccruedResourceUsage => new ResourceUsage(ResourceUsagePerActivity.Values.Select(a => a.AccruedResourceUsage));

        /// <summary>
        /// The resources paid for in the period per schedule item, over all activities.
        /// </summary>
        public IDictionary<Guid, ResourceUsage> CostResourceUsageByScheduleItemId =>
            MergeByScheduleItem(ResourceUsagePerActivity.Values.Select(a => a.CostResourceUsageByScheduleItemId));

        /// <summary>
        /// Merges the activities' accrued usage per schedule item in the same way as the cost
        /// version above.
        /// </summary>
        public IDictionary<Guid, ResourceUsage> AccruedResourceUsageByScheduleItemId =>
            MergeByScheduleItem(ResourceUsagePerActivity.Values.Select(a => a.AccruedResourceUsageByScheduleItemId));

        /// <summary>
        /// Empties every stored figure so the day can be calculated again; the period number and
        /// date stay.
        /// </summary>
        public void ClearStoredResults()
        {
            // Each dictionary is cleared in place, so any caller holding one of these instances
            // sees it emptied too.
            ResourceTypeTotals.Clear();
            AccruedResourceTypeTotals.Clear();
            EscalationResourceTypeTotals.Clear();
            EscalationAccruedResourceTypeTotals.Clear();
            IncomePerScheduleItem.Clear();
            ClaimIncomePerScheduleItem.Clear();
            AccruedIncomePerScheduleItem.Clear();
            IncomePerAdvancedDeferredIncome.Clear();
            ClaimIncomePerAdvancedDeferredIncome.Clear();
            AccruedIncomePerAdvancedDeferredIncome.Clear();
            ResourceUsagePerActivity.Clear();
            EscalationValuePerActivity.Clear();
            // The stored amounts go back to zero; PeriodNumber and PeriodEndDate are left as they
            // are.
            PeriodDelta = 0m;
            CumulativeTotal = 0m;
            AdvancedDeferredCosts = 0m;
        }

        /// <summary>
        /// Folds the per-activity maps into one map per schedule item: if activities A and B both
        /// use item X, the result has a single X entry with both usages added through
        /// AddQuantities. Empty input gives an empty map.
        /// </summary>
        private static IDictionary<Guid, ResourceUsage> MergeByScheduleItem(IEnumerable<IDictionary<Guid, ResourceUsage>> usagesPerActivity)
        {
            var result = new Dictionary<Guid, ResourceUsage>();
            foreach (var usages in usagesPerActivity)
            {
                foreach (var usage in usages)
                {
                    // The first time a schedule item is seen, a new empty ResourceUsage is made
                    // for it, so later activities add to that same entry.
                    if (!result.TryGetValue(usage.Key, out var merged))
                    {
                        merged = new ResourceUsage();
                        result.Add(usage.Key, merged);
                    }

                    merged.AddQuantities(new[] { usage.Value });
                }
            }

            return result;
        }
    }
}
