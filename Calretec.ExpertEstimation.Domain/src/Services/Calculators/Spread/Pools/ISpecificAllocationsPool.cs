/*
 * Extends a spread pool with records of specific allocations. These are read-only maps keyed by
 * allocation id, some also by source id, holding per-ResourceType totals, unit totals keyed by
 * string and carbon factor totals keyed by Guid. It also exposes settable sub-pools excluded from
 * each kind of spread. Writes go through the three Add methods, since the maps are exposed only as
 * read-only dictionaries.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public interface ISpecificAllocationsPool : ISpreadPool
    {
        IReadOnlyDictionary<Guid, IDictionary<ResourceType, decimal?>> AllocatedResourceTypeTotalsByAllocationId { get; }
        IReadOnlyDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> AllocatedResourceTypeUnitTotalsByAllocationId { get; }
        IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, decimal?>>> AllocatedResourceTypeTotalsBySourceIdByAllocationId { get; }

        IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>>
            AllocatedResourceTypeUnitTotalsBySourceIdByAllocationId { get; }

        IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>>
            AllocatedResourceTypeCarbonFactorTotalsBySourceIdByAllocationId { get; }

        /// <summary>
        /// These six settable sub-pools match the six excluded-from sub-pools of
        /// IDirectCostSpreadPool.
        /// </summary>
        ISpreadPool SpecificAllocationsExcludedFromMarginSpread { get; set; }
        ISpreadPool SpecificAllocationsExcludedFromOverheadSpread { get; set; }
        ISpreadPool SpecificAllocationsExcludedFromPreAdjustmentSpread { get; set; }
        ISpreadPool SpecificAllocationsExcludedFromPostAdjustmentSpread { get; set; }
        ISpreadPool SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread { get; set; }
        ISpreadPool SpecificAllocationsExcludedFromHiddenItemSpread { get; set; }

        /// <summary>
        /// Takes both a source item id and an allocated item id, matching the two Guid levels of
        /// the BySourceIdByAllocationId maps.
        /// </summary>
        void AddItemResourceTypeTotals(Guid sourceItemId, Guid allocatedItemId, IDictionary<ResourceType, decimal?> allocatedResourceTypeTotals);

        /// <summary>
        /// Unit amounts are keyed by string under each ResourceType, as in
        /// AllocatedResourceTypeUnitTotalsBySourceIdByAllocationId.
        /// </summary>
        void AddItemUnitTotalsByResourceType(
            Guid sourceItemId,
            Guid allocatedItemId,
            IDictionary<ResourceType, IDictionary<string, decimal>> allocatedUnitsByResourceType);

        /// <summary>
        /// Carbon factor amounts are keyed by Guid under each ResourceType. Only a by-source carbon
        /// map is exposed, with no plain by-allocation-id one.
        /// </summary>
        void AddItemCarbonFactorTotalsByResourceType(
            Guid sourceItemId,
            Guid allocatedItemId,
            IDictionary<ResourceType, IDictionary<Guid, decimal>> allocatedCarbonFactorsByResourceType);
    }
}
