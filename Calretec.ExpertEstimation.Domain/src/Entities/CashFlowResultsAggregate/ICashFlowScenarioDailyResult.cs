using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    /// <summary>
    /// One shard per period; PeriodEndDate is fixed once created.
    /// </summary>
    public interface ICashFlowScenarioDailyResult : IShard
    {
        /// <summary>
        /// PeriodNumber is settable while PeriodEndDate is not, so a period can be renumbered
        /// without changing its date.
        /// </summary>
        int PeriodNumber { get; set; }
        DateTime PeriodEndDate { get; }

        // Totals for the period
        IDictionary<ResourceType, decimal> ResourceTypeTotals { get; }
        /// <summary>
        /// Cost, accrued, escalation and accrued escalation each keep their own map by
        /// ResourceType.
        /// </summary>
        IDictionary<ResourceType, decimal> AccruedResourceTypeTotals { get; }
        IDictionary<ResourceType, decimal> EscalationResourceTypeTotals { get; }
        IDictionary<ResourceType, decimal> EscalationAccruedResourceTypeTotals { get; }
        decimal TotalCost { get; }
        decimal TotalIncome { get; }
        decimal AccruedIncome { get; }
        /// <summary>
        /// PeriodDelta, CumulativeTotal and AdvancedDeferredCosts are settable, unlike TotalCost
        /// and TotalIncome.
        /// </summary>
        decimal PeriodDelta { get; set; }
        decimal CumulativeTotal { get; set; }
        decimal AdvancedDeferredCosts { get; set; }
        /// <summary>
        /// Get-only.
        /// </summary>
        decimal TotalCostIncludingAdvancedDeferredCosts { get; }

        // Totals for income for Advanced Deferred Income for the period
        IDictionary<Guid, decimal> IncomePerAdvancedDeferredIncome { get; }
        /// <summary>
        /// Claim and accrued income are held separately per advanced deferred income id.
        /// </summary>
        IDictionary<Guid, decimal> ClaimIncomePerAdvancedDeferredIncome { get; }
        IDictionary<Guid, decimal> AccruedIncomePerAdvancedDeferredIncome { get; }

        // Totals for income for each Activity or Schedule Item for the period
        IDictionary<Guid, decimal> IncomePerScheduleItem { get; }
        /// <summary>
        /// Claim and accrued income are held separately per schedule item id.
        /// </summary>
        IDictionary<Guid, decimal> ClaimIncomePerScheduleItem { get; }
        IDictionary<Guid, decimal> AccruedIncomePerScheduleItem { get; }

        // Resource usage
        IDictionary<Guid, ICashFlowScenarioResourceUsagePerActivity> ResourceUsagePerActivity { get; }

        // Escalation
        IDictionary<Guid, ICashFlowScenarioActivityEscalationValue> EscalationValuePerActivity { get; }

        // Summed resource usage for the whole period
        ResourceUsage SummarisedCostResourceUsage { get; }
        /// <summary>
        /// Cost and accrued usage are summed separately.
        /// </summary>
        ResourceUsage SummarisedAccruedResourceUsage { get; }

        // Resource usage by line for results page in Scenario Output
        IDictionary<Guid, ResourceUsage> CostResourceUsageByScheduleItemId { get; }
        IDictionary<Guid, ResourceUsage> AccruedResourceUsageByScheduleItemId { get; }

        /// <summary>
        /// Clears stored results; PeriodEndDate is get-only.
        /// </summary>
        void ClearStoredResults();
    }
}
