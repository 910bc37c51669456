/*
 * Bundles the per-resource-type totals and resource usages that one spread pool generation run
 * computes, so every strategy run in that pass reads the same precomputed figures instead of
 * working them out again. SpreadPoolsCalculator.GenerateSpreadPools builds one instance after all
 * totals are ready. It hands that instance, together with the spread calculator context, to each
 * matching strategy. The object only carries data: every property is get-only and is set once in
 * the constructor, with no checks on the arguments.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public class SpreadPoolGenerationContext : ISpreadPoolGenerationContext
    {
        /// <summary>
        /// Calculator built over the run's base resource calculation results; it is kept here so
        /// strategies can derive further totals from the same base data that produced the figures
        /// below.
        /// </summary>
        public ResourceUsageCalculator ResourceUsageCalc { get; }
        /// <summary>
        /// The "Allocated" usages and totals describe what is spread, as returned by the total
        /// allocated resource usage calculator for hidden direct items and for overhead items. The
        /// dictionaries are keyed by resource type, and their values may be null.
        /// </summary>
        public ResourceUsage AllocatedHiddenItemResourceUsage { get; }
        public ResourceUsage AllocatedOverheadResourceUsage { get; }
        public IDictionary<ResourceType, decimal?> AllocatedHiddenItemTotalPerResourceType { get; }
        public IDictionary<ResourceType, decimal?> AllocatedHiddenItemTotalResourceSellRateMarginPerResourceType { get; }
        public IDictionary<ResourceType, decimal?> AllocatedOverheadTotalPerResourceType { get; }
        public IDictionary<ResourceType, decimal?> AllocatedOverheadTotalResourceSellRateMarginPerResourceType { get; }
        /// <summary>
        /// Usage of top-level overhead items that contribute and are not excluded from the project,
        /// which is a different selection from the allocated overhead usage above.
        /// </summary>
        public ResourceUsage OverheadItemResourceUsage { get; }
        /// <summary>
        /// Allocated escalation of overhead items; it is an empty dictionary, not null, when
        /// escalation is not factored into spreading.
        /// </summary>
        public IDictionary<ResourceType, decimal?> AllocatedOverheadItemEscalation { get; }
        /// <summary>
        /// The "HiddenDirect" members cover top-level hidden direct items that contribute and are
        /// not effectively excluded; the three escalation dictionaries are empty when escalation is
        /// not factored into spreading.
        /// </summary>
        public ResourceUsage HiddenDirectItemResourceUsage { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotalFromResourcesWithoutSellRates { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotalFromResourcesWithSellRates { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotal { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalation { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalationFromResourcesWithoutSellRates { get; }
        public IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalationFromResourcesWithSellRates { get; }

        /// <summary>
        /// Stores each argument as given, and the dictionaries are kept by reference, so changes
        /// made to them by the caller or by a strategy are visible to every later reader of this
        /// context.
        /// </summary>
        public SpreadPoolGenerationContext(
            ResourceUsageCalculator resourceUsageCalc,
            ResourceUsage allocatedHiddenItemResourceUsage,
            ResourceUsage allocatedOverheadResourceUsage,
            IDictionary<ResourceType, decimal?> allocatedHiddenItemTotalPerResourceType,
            IDictionary<ResourceType, decimal?> allocatedHiddenItemTotalResourceSellRateMarginPerResourceType,
            IDictionary<ResourceType, decimal?> allocatedOverheadTotalPerResourceType,
            IDictionary<ResourceType, decimal?> allocatedOverheadTotalResourceSellRateMarginPerResourceType,
            ResourceUsage overheadItemResourceUsage,
            IDictionary<ResourceType, decimal?> allocatedOverheadItemEscalation,
            ResourceUsage hiddenDirectItemResourceUsage,
            IDictionary<ResourceType, decimal?> hiddenDirectTotalFromResourcesWithoutSellRates,
            IDictionary<ResourceType, decimal?> hiddenDirectTotalFromResourcesWithSellRates,
            IDictionary<ResourceType, decimal?> hiddenDirectTotal,
            IDictionary<ResourceType, decimal?> hiddenDirectTotalEscalation,
            IDictionary<ResourceType, decimal?> hiddenDirectTotalEscalationFromResourcesWithoutSellRates,
            IDictionary<ResourceType, decimal?> hiddenDirectTotalEscalationFromResourcesWithSellRates
        )
        {
            ResourceUsageCalc = resourceUsageCalc;
            AllocatedHiddenItemResourceUsage = allocatedHiddenItemResourceUsage;
            AllocatedOverheadResourceUsage = allocatedOverheadResourceUsage;
            AllocatedHiddenItemTotalPerResourceType = allocatedHiddenItemTotalPerResourceType;
            AllocatedHiddenItemTotalResourceSellRateMarginPerResourceType = allocatedHiddenItemTotalResourceSellRateMarginPerResourceType;
            AllocatedOverheadTotalPerResourceType = allocatedOverheadTotalPerResourceType;
            AllocatedOverheadTotalResourceSellRateMarginPerResourceType = allocatedOverheadTotalResourceSellRateMarginPerResourceType;
            OverheadItemResourceUsage = overheadItemResourceUsage;
            AllocatedOverheadItemEscalation = allocatedOverheadItemEscalation;
            HiddenDirectItemResourceUsage = hiddenDirectItemResourceUsage;
            HiddenDirectTotalFromResourcesWithoutSellRates = hiddenDirectTotalFromResourcesWithoutSellRates;
            HiddenDirectTotalFromResourcesWithSellRates = hiddenDirectTotalFromResourcesWithSellRates;
            HiddenDirectTotal = hiddenDirectTotal;
            HiddenDirectTotalEscalation = hiddenDirectTotalEscalation;
            HiddenDirectTotalEscalationFromResourcesWithoutSellRates = hiddenDirectTotalEscalationFromResourcesWithoutSellRates;
            HiddenDirectTotalEscalationFromResourcesWithSellRates = hiddenDirectTotalEscalationFromResourcesWithSellRates;
        }
    }
}
