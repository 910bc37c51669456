using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    /// <summary>
    /// Base view of a schedule item used by the spread, covering direct, overhead and summation
    /// items alike.
    /// </summary>
    public interface IScheduleItemForSpreadCalculations : IAccumulateResourceUsage
    {
        Guid Id { get; }
        Guid ParentId { get; }
        /// <summary>
        /// Can differ from ParentId; use this one when walking the tree for spread purposes.
        /// </summary>
        Guid EffectiveParentId { get; }
        bool IsRoot { get; }
        // cost schedule item can be excluded by:
        // 1. itself being hidden
        // 2. parent summations being hidden
        // 3. being in a hidden branch of a formula used to calculate a summation
        // we just care about options 1 and 2
        bool ExcludedFromProject { get; }
        bool IsIncluded { get; }
        bool IsSummation { get; }
        bool IsContributingItem { get; }
        bool IsContributingFormula { get; }
        int LineNumber { get; }
        decimal Quantity { get; }
        decimal EstimatedTotal { get; }
        decimal EstimatedRate { get; }
        Guid? ResourceId { get; }
        string Name { get; }
        string Formula { get; }
        CostScheduleItemMode Mode { get; }
        CostScheduleItemType ItemType { get; }
        CostScheduleItemState ItemState { get; }
        IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }
        /// <summary>
        /// Resource type totals for results
        /// </summary>
        IDictionary<ResourceType, decimal?> ResourceTypeTotalsExcludingEscalation { get; }
        IDictionary<ResourceType, decimal?> BaseResourceTypeTotals { get; }
        IDictionary<ResourceType, decimal?> EscalationResourceTypeTotals { get; }
        IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithSellRates { get; }
        IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithoutSellRates { get; }

        IDictionary<Guid, string> UserColumnValues { get; }
        CostScheduleItemWeighting ItemWeighting { get; }

        /// <summary>
        /// Share of this item's value that is sent to specific direct items through
        /// DirectCostScheduleAllocations.
        /// </summary>
        decimal? TotalPercentageAllocated { get; }
        IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; }
    }
}
