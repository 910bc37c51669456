/*
 * Collects, for each allocated item, the values that source items send to it. Values are kept per
 * source and per resource type in three parallel stores: nullable totals, amounts keyed by a unit
 * string, and amounts keyed by a carbon factor id. Each Add method gets the per-item dictionary
 * for the allocated item id through GetOrAdd and passes it to a private helper. The helper either
 * stores the incoming dictionary for a new source or folds it into the one already held. Read-side
 * properties either return the stores through AsReadOnly or build a fresh per-item roll-up across
 * sources. The inherited SpreadPool totals and six named sub-pools set up in the constructor sit
 * alongside, and no Add method here touches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public class SpecificAllocationsPool : SpreadPool, ISpecificAllocationsPool
    {
        /// <summary>
        /// Outer key is the allocated item id, middle key the source item id, inner key the
        /// resource type, with values held as nullable amounts exactly as passed in.
        /// </summary>
        private readonly Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, decimal?>>> _allocatedTotalsByResTypeBySourceIdByAllocatedItemId;
        /// <summary>
        /// Same nesting as the totals store, except that each resource type maps a unit string to
        /// an amount.
        /// </summary>
        private readonly Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>> _allocatedUnitsByResTypeBySourceIdByAllocatedItemId;
        /// <summary>
        /// Same nesting again, except that each resource type maps a carbon factor id to an amount.
        /// </summary>
        private readonly Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>> _allocatedCarbonFactorsByResTypeBySourceIdByAllocatedItemId;

        public SpecificAllocationsPool(string poolName) : base(poolName)
        {
            _allocatedTotalsByResTypeBySourceIdByAllocatedItemId = new Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, decimal?>>>();
            _allocatedUnitsByResTypeBySourceIdByAllocatedItemId = new Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>>();
            _allocatedCarbonFactorsByResTypeBySourceIdByAllocatedItemId = new Dictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>>();

            // Each sub-pool name is the given pool name plus a fixed suffix, so a pool named
            // "Overhead" gets "Overhead Specific Allocation Value Excluded from Hidden Item
            // Spreading". All six start empty.
            SpecificAllocationsExcludedFromHiddenItemSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Hidden Item Spreading");
            SpecificAllocationsExcludedFromOverheadSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Overhead Spreading");
            SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Risk & Opportunity Spreading");
            SpecificAllocationsExcludedFromPreAdjustmentSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Preadjustment Spreading");
            SpecificAllocationsExcludedFromMarginSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Margin Spreading");
            SpecificAllocationsExcludedFromPostAdjustmentSpread = new SpreadPool(poolName + " Specific Allocation Value Excluded from Postadjustment Spreading");
        }

        public IReadOnlyDictionary<Guid, IDictionary<ResourceType, decimal?>> AllocatedResourceTypeTotalsByAllocationId
        {
            get
            {
                var allocatedResourceTypeTotalsById = new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
                // Rebuilt on every read. For each allocated item, every source's totals are added
                // into one new dictionary through AddResourceTypeValue, so the source level is
                // dropped and the stores are only read.
                _allocatedTotalsByResTypeBySourceIdByAllocatedItemId.ForEach(i =>
                {
                    var totalsByResourceType = new Dictionary<ResourceType, decimal?>();
                    i.Value.ForEach(v => totalsByResourceType.AddResourceTypeValue(v.Value));
                    allocatedResourceTypeTotalsById[i.Key] = totalsByResourceType;
                });
                return allocatedResourceTypeTotalsById.AsReadOnly();
            }
        }

        public IReadOnlyDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> AllocatedResourceTypeUnitTotalsByAllocationId
        {
            get
            {
                // Rebuilt on every read. Per allocated item and resource type, the first source
                // seen supplies the starting lookup and each later source's lookup is merged in
                // with MergeDecimalLookups.
                var resultLookup = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>();
                _allocatedUnitsByResTypeBySourceIdByAllocatedItemId.ForEach(i =>
                {
                    var unitTotalsByResourceType = new Dictionary<ResourceType, IDictionary<string, decimal>>();
                    i.Value.Select(v => v.Value).ForEach(resTypeUnits =>
                    {
                        foreach (var kvp in resTypeUnits)
                        {
                            if (unitTotalsByResourceType.ContainsKey(kvp.Key))
                            {
                                // The first source's unit lookup is copied when stored below, so
                                // this merge writes into that copy and leaves the pool's data as
                                // it was.
                                unitTotalsByResourceType[kvp.Key].MergeDecimalLookups(kvp.Value);
                            }
                            else
                            {
                                unitTotalsByResourceType.Add(kvp.Key, new Dictionary<string, decimal>(kvp.Value));
                            }
                        }
                    });
                    resultLookup[i.Key] = unitTotalsByResourceType;
                });
                return resultLookup.AsReadOnly();
            }
        }

        public IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, decimal?>>> AllocatedResourceTypeTotalsBySourceIdByAllocationId
        {
            get
            {
                // Keeps the source level that AllocatedResourceTypeTotalsByAllocationId sums away.
                return _allocatedTotalsByResTypeBySourceIdByAllocatedItemId.AsReadOnly();
            }
        }

        public IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>> AllocatedResourceTypeUnitTotalsBySourceIdByAllocationId
        {
            get
            {
                // Unit counterpart of the property above, with sources kept separate.
                return _allocatedUnitsByResTypeBySourceIdByAllocatedItemId.AsReadOnly();
            }
        }

        public IReadOnlyDictionary<Guid, IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>> AllocatedResourceTypeCarbonFactorTotalsBySourceIdByAllocationId
        {
            get
            {
                // Carbon factor amounts with sources kept separate; no cross-source roll-up of
                // these is built here.
                return _allocatedCarbonFactorsByResTypeBySourceIdByAllocatedItemId.AsReadOnly();
            }
        }

        /// <summary>
        /// Records one source's totals against an allocated item. A second call for the same pair
        /// folds its totals into the stored ones with AddResourceTypeValue rather than replacing
        /// them.
        /// </summary>
        public void AddItemResourceTypeTotals(Guid sourceItemId, Guid allocatedItemId, IDictionary<ResourceType, decimal?> allocatedResourceTypeTotals)
        {
            var totalsBySourceId = _allocatedTotalsByResTypeBySourceIdByAllocatedItemId.GetOrAdd(allocatedItemId, x => new Dictionary<Guid, IDictionary<ResourceType, decimal?>>());
            AddTotalsPerResourceTypeToDictionary(sourceItemId, allocatedResourceTypeTotals, totalsBySourceId);
        }

        private void AddTotalsPerResourceTypeToDictionary(
            Guid sourceId, IDictionary<ResourceType, decimal?> allocatedResourceTypeTotals,
            IDictionary<Guid, IDictionary<ResourceType, decimal?>> totalsBySourceId)
        {
            if (totalsBySourceId.ContainsKey(sourceId))
            {
                totalsBySourceId[sourceId].AddResourceTypeValue(allocatedResourceTypeTotals);
            }
            else
            {
                // The caller's dictionary is stored itself, not copied, so the first dictionary
                // passed for a source becomes the object that later calls for that source add
                // into.
                totalsBySourceId.Add(sourceId, allocatedResourceTypeTotals);
            }
        }

        /// <summary>
        /// Unit counterpart of AddItemResourceTypeTotals, keyed the same way by allocated item id
        /// and then by source id.
        /// </summary>
        public void AddItemUnitTotalsByResourceType(Guid sourceItemId, Guid allocatedItemId,
            IDictionary<ResourceType, IDictionary<string, decimal>> allocatedUnitsByResourceType)
        {
            var unitsBySourceId = _allocatedUnitsByResTypeBySourceIdByAllocatedItemId.GetOrAdd(allocatedItemId, x => new Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>());
            AddUnitsPerResourceTypeToDictionary(sourceItemId, allocatedUnitsByResourceType, unitsBySourceId);
        }

        public void AddItemCarbonFactorTotalsByResourceType(Guid sourceItemId, Guid allocatedItemId,
            IDictionary<ResourceType, IDictionary<Guid, decimal>> allocatedCarbonFactorsByResourceType)
        {
            var factorsBySourceId = _allocatedCarbonFactorsByResTypeBySourceIdByAllocatedItemId.GetOrAdd(allocatedItemId, x => new Dictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>>());
            AddCarbonFactorsPerResourceTypeToDictionary(sourceItemId, allocatedCarbonFactorsByResourceType, factorsBySourceId);
        }

        private void AddUnitsPerResourceTypeToDictionary(
            Guid sourceId, IDictionary<ResourceType, IDictionary<string, decimal>> allocatedUnitsByResourceType,
            IDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> unitsBySourceId)
        {
            // For a known source, merging goes one level deeper than for totals. Each resource
            // type either merges its unit lookup into the stored one or, if new for that source,
            // has the caller's lookup stored as it is.
            if (unitsBySourceId.ContainsKey(sourceId))
            {
                var unitsBySource = unitsBySourceId[sourceId];
                foreach (var kvp in allocatedUnitsByResourceType)
                {
                    if (unitsBySource.ContainsKey(kvp.Key))
                    {
                        unitsBySource[kvp.Key].MergeDecimalLookups(kvp.Value);
                    }
                    else
                    {
                        unitsBySource.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            else
            {
                // A new source keeps the caller's whole dictionary by reference, just as the
                // totals helper does.
                unitsBySourceId.Add(sourceId, allocatedUnitsByResourceType);
            }
        }

        /// <summary>
        /// Same two-level merge as AddUnitsPerResourceTypeToDictionary, here for carbon factor ids.
        /// It reads no instance state and is static.
        /// </summary>
        private static void AddCarbonFactorsPerResourceTypeToDictionary(
            Guid sourceId,
            IDictionary<ResourceType, IDictionary<Guid, decimal>> allocatedFactorsByResourceType,
            IDictionary<Guid, IDictionary<ResourceType, IDictionary<Guid, decimal>>> factorsBySourceId)
        {
            if (factorsBySourceId.TryGetValue(sourceId, out var factorsBySource))
            {
                foreach (var kvp in allocatedFactorsByResourceType)
                {
                    if (factorsBySource.TryGetValue(kvp.Key, out var allocatedFactorsByResourceId))
                    {
                        allocatedFactorsByResourceId.MergeDecimalLookups(kvp.Value);
                    }
                    else
                    {
                        factorsBySource.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            else
            {
                factorsBySourceId.Add(sourceId, allocatedFactorsByResourceType);
            }
        }

        /// <summary>
        /// Each of the six sub-pools has a public setter, so the empty SpreadPool the constructor
        /// assigns can be replaced later.
        /// </summary>
        public ISpreadPool SpecificAllocationsExcludedFromMarginSpread { get; set; }

        public ISpreadPool SpecificAllocationsExcludedFromOverheadSpread { get; set; }

        public ISpreadPool SpecificAllocationsExcludedFromPreAdjustmentSpread { get; set; }

        public ISpreadPool SpecificAllocationsExcludedFromPostAdjustmentSpread { get; set; }

        public ISpreadPool SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread { get; set; }

        public ISpreadPool SpecificAllocationsExcludedFromHiddenItemSpread { get; set; }
    }
}
