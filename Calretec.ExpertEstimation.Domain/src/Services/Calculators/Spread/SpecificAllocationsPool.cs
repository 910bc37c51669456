/*
 * Extends the base spread pool with a record of value allocated to particular items, keyed by item
 * id. It keeps two maps: resource type totals per item, and named unit amounts per item and
 * resource type. A repeated addition for the same id is combined into the entry already held
 * instead of replacing it.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class SpecificAllocationsPool : SpreadPool, ISpecificAllocationsPool
    {
        /// <summary>
        /// Keyed by the id of the item that the value is allocated to.
        /// </summary>
        private readonly Dictionary<Guid, IDictionary<ResourceType, decimal?>> _allocatedTotals;
        private readonly Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> _allocatedUnits;

        public SpecificAllocationsPool(string poolName)
            : base(poolName)
        {
            _allocatedTotals = new Dictionary<Guid, IDictionary<ResourceType, decimal?>>();
            _allocatedUnits = new Dictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>>();
        }

        public IReadOnlyDictionary<Guid, IDictionary<ResourceType, decimal?>> AllocatedResourceTypeTotalsById
        {
            // Exposes the maps without their add methods, so changes go through the two Add
            // methods below.
            get { return _allocatedTotals.AsReadOnly(); }
        }

        public IReadOnlyDictionary<Guid, IDictionary<ResourceType, IDictionary<string, decimal>>> AllocatedResourceTypeUnitTotalsById
        {
            get { return _allocatedUnits.AsReadOnly(); }
        }

        public void AddItemResourceTypeTotals(Guid allocatedItemId, IDictionary<ResourceType, decimal?> allocatedResourceTypeTotals)
        {
            // The first call for an id stores the caller's dictionary itself, not a copy. Later
            // calls for that id fold the new totals into that stored dictionary through
            // AddResourceTypeValue.
            if (_allocatedTotals.ContainsKey(allocatedItemId))
                _allocatedTotals[allocatedItemId].AddResourceTypeValue(allocatedResourceTypeTotals);
            else
                _allocatedTotals.Add(allocatedItemId, allocatedResourceTypeTotals);
        }

        public void AddItemUnitTotalsByResourceType(Guid allocatedItemId, IDictionary<ResourceType, IDictionary<string, decimal>> allocatedUnitsByResourceType)
        {
            if (_allocatedUnits.ContainsKey(allocatedItemId))
            {
                var totalUnitsByResourceType = _allocatedUnits[allocatedItemId];

                foreach (var unitsByResourceType in allocatedUnitsByResourceType)
                {
                    // A resource type already present has its unit map merged with the incoming
                    // one. A new resource type is added by storing the incoming unit map as it is.
                    if (totalUnitsByResourceType.ContainsKey(unitsByResourceType.Key))
                        totalUnitsByResourceType[unitsByResourceType.Key].Merge(unitsByResourceType.Value);
                    else
                        totalUnitsByResourceType.Add(unitsByResourceType.Key, unitsByResourceType.Value);
                }
            }
            else
                _allocatedUnits.Add(allocatedItemId, allocatedUnitsByResourceType);
        }
    }
}
