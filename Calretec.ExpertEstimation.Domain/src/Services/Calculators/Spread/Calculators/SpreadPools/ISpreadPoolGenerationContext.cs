/*
 * Exposes read-only inputs for spread pool generation. These are a ResourceUsageCalculator, and
 * ResourceUsage values for allocated hidden items, allocated overhead, overhead items and hidden
 * direct items. The rest are maps of nullable decimal values keyed by ResourceType.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public interface ISpreadPoolGenerationContext
    {
        ResourceUsageCalculator ResourceUsageCalc { get; }
        ResourceUsage AllocatedHiddenItemResourceUsage { get; }
        ResourceUsage AllocatedOverheadResourceUsage { get; }
        IDictionary<ResourceType, decimal?> AllocatedHiddenItemTotalPerResourceType { get; }
        /// <summary>
        /// Each allocated total map comes with a matching resource sell rate margin map, for hidden
        /// items here and for overhead in the next two properties.
        /// </summary>
        IDictionary<ResourceType, decimal?> AllocatedHiddenItemTotalResourceSellRateMarginPerResourceType { get; }
        IDictionary<ResourceType, decimal?> AllocatedOverheadTotalPerResourceType { get; }
        IDictionary<ResourceType, decimal?> AllocatedOverheadTotalResourceSellRateMarginPerResourceType { get; }
        ResourceUsage OverheadItemResourceUsage { get; }
        ResourceUsage HiddenDirectItemResourceUsage { get; }
        IDictionary<ResourceType, decimal?> AllocatedOverheadItemEscalation { get; }
        /// <summary>
        /// Hidden direct totals and their escalation each appear three ways: from resources without
        /// sell rates, from resources with sell rates, and as a separate combined map.
        /// </summary>
        IDictionary<ResourceType, decimal?> HiddenDirectTotalFromResourcesWithoutSellRates { get; }
        IDictionary<ResourceType, decimal?> HiddenDirectTotalFromResourcesWithSellRates { get; }
        IDictionary<ResourceType, decimal?> HiddenDirectTotal { get; }
        IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalation { get; }
        IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalationFromResourcesWithoutSellRates { get; }
        IDictionary<ResourceType, decimal?> HiddenDirectTotalEscalationFromResourcesWithSellRates { get; }
    }
}
