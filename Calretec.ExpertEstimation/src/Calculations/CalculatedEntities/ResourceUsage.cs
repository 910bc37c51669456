using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The quantities of resources a calculation used, keyed by resource id, with the quantities
    /// summed per unit alongside. Two usages are equal when they hold the same quantities.
    /// </summary>
    public class ResourceUsage : IReadOnlyResourceUsage
    {
        private readonly Dictionary<Guid, decimal> _resourceQuantities;
        private readonly Dictionary<string, decimal> _unitQuantities;

        public ResourceUsage()
        {
            _resourceQuantities = new Dictionary<Guid, decimal>();
            _unitQuantities = new Dictionary<string, decimal>();
        }

        /// <summary>
        /// Takes the given maps as they are (not copied) when they are dictionaries; null gives an
        /// empty map.
        /// </summary>
        public ResourceUsage(IDictionary<Guid, decimal> resourceQuantities, IDictionary<string, decimal> unitQuantities = null)
        {
            _resourceQuantities = resourceQuantities as Dictionary<Guid, decimal>
                                  ?? (resourceQuantities == null ? new Dictionary<Guid, decimal>() : new Dictionary<Guid, decimal>(resourceQuantities));
            _unitQuantities = unitQuantities as Dictionary<string, decimal>
                              ?? (unitQuantities == null ? new Dictionary<string, decimal>() : new Dictionary<string, decimal>(unitQuantities));
        }

        /// <summary>
        /// The sum of the given usages, each multiplied by <paramref name="factor"/>.
        /// </summary>
        public ResourceUsage(IEnumerable<IReadOnlyResourceUsage> usages, decimal factor = decimal.One, bool addFactorOne = false)
            : this()
        {
            AddQuantities(usages, factor, addFactorOne);
        }

        public IEnumerable<Guid> Resources => _resourceQuantities.Keys;

        public Dictionary<Guid, decimal> ResourceQuantities => _resourceQuantities;

        public Dictionary<string, decimal> UnitQuantities => _unitQuantities;

        IDictionary<Guid, decimal> IReadOnlyResourceUsage.ResourceQuantities => _resourceQuantities;

        IDictionary<string, decimal> IReadOnlyResourceUsage.UnitQuantities => _unitQuantities;

        public decimal? GetQuantity(Guid resourceId)
        {
            return _resourceQuantities.TryGetValue(resourceId, out var quantity) ? quantity : (decimal?)null;
        }

        public Dictionary<string, decimal> GetUnitUsageTotals()
        {
            return new Dictionary<string, decimal>(_unitQuantities);
        }

        public bool IsEmpty()
        {
            return _resourceQuantities.Count == 0 && _unitQuantities.Count == 0;
        }

        public void Clear()
        {
            _resourceQuantities.Clear();
            _unitQuantities.Clear();
        }

        /// <summary>
        /// Adds the quantity of one resource, and the same quantity to the resource's unit. With
        /// <paramref name="addFactorOne"/> a zero quantity is recorded as one.
        /// </summary>
        public void AddQuantity(IResourceForAccumulatingUsage resource, decimal quantity, bool addFactorOne = false)
        {
            AddQuantity(resource, quantity, null, addFactorOne);
        }

        /// <summary>
        /// As <see cref="AddQuantity(IResourceForAccumulatingUsage, decimal, bool)"/>; each unit per
        /// unit of the resource also gets the quantity times its multiplier.
        /// </summary>
        public void AddQuantity(IResourceForAccumulatingUsage resource, decimal quantity, IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit, bool addFactorOne = false)
        {
            if (resource == null)
            {
                throw new ArgumentNullException(nameof(resource));
            }

            if (addFactorOne && quantity == decimal.Zero)
            {
                quantity = decimal.One;
            }

            Add(_resourceQuantities, resource.Id, quantity);

            if (!string.IsNullOrEmpty(resource.Unit))
            {
                Add(_unitQuantities, resource.Unit, quantity);
            }

            foreach (var unitPerUnit in resourceUnitsPerUnit ?? Enumerable.Empty<IResourceUnitPerUnit>())
            {
                if (!string.IsNullOrEmpty(unitPerUnit.Unit))
                {
                    Add(_unitQuantities, unitPerUnit.Unit, quantity * unitPerUnit.UnitMultiplier);
                }
            }
        }

        /// <summary>
        /// Adds every quantity of the given usages multiplied by <paramref name="factor"/>; null
        /// usages are skipped. With <paramref name="addFactorOne"/> a zero factor adds the usages
        /// once (factor one) instead of nothing.
        /// </summary>
        public void AddQuantities(IEnumerable<IReadOnlyResourceUsage> usages, decimal factor = decimal.One, bool addFactorOne = false)
        {
            if (usages == null)
            {
                return;
            }

            if (addFactorOne && factor == decimal.Zero)
            {
                factor = decimal.One;
            }

            foreach (var usage in usages.Where(u => u != null).ToArray())
            {
                foreach (var quantity in usage.ResourceQuantities.ToArray())
                {
                    Add(_resourceQuantities, quantity.Key, quantity.Value * factor);
                }

                foreach (var quantity in usage.UnitQuantities.ToArray())
                {
                    Add(_unitQuantities, quantity.Key, quantity.Value * factor);
                }
            }
        }

        /// <summary>
        /// Adds the usages scaled by <paramref name="numerator"/> / <paramref name="denominator"/>,
        /// e.g. a matrix item's usage for its own quantity scaled to the item quantity. A zero
        /// denominator adds nothing, or with <paramref name="addFactorOne"/> adds the usages once
        /// (e.g. a usage spread over an activity of no days falls on one day).
        /// </summary>
        public void AddFactoredQuantities(IEnumerable<IReadOnlyResourceUsage> usages, decimal numerator, decimal denominator, bool addFactorOne = false)
        {
            if (denominator == decimal.Zero)
            {
                if (addFactorOne)
                {
                    AddQuantities(usages, decimal.One);
                }

                return;
            }

            AddQuantities(usages, numerator / denominator);
        }

        public IDictionary<ResourceType, decimal> GetBaseResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
        {
            return GetBaseResourceTypeTotals(resourceResults, ResourceType.Other);
        }

        /// <summary>
        /// The cost (quantity times calculated rate) per base resource type. A group is resolved
        /// through its own usage into its base resources; cost of Other resources is charged to
        /// <paramref name="otherResourceType"/>. Every non-group type is present.
        /// </summary>
        public IDictionary<ResourceType, decimal> GetBaseResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults, ResourceType otherResourceType)
        {
            var totals = CommonConstants.NonGroupResourceTypes.ToDictionary(t => t, t => decimal.Zero);
            AccumulateBaseResourceTypeTotals(resourceResults, otherResourceType, decimal.One, totals, 0);
            return totals;
        }

        /// <summary>
        /// The cost (quantity times calculated rate) per resource type of the resources used, groups
        /// included as groups.
        /// </summary>
        public IDictionary<ResourceType, decimal> GetResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
        {
            var totals = CommonConstants.ResourceTypes.ToDictionary(t => t, t => decimal.Zero);
            foreach (var quantity in _resourceQuantities)
            {
                if (resourceResults.TryGetValue(quantity.Key, out var result))
                {
                    totals[result.ResourceType] += quantity.Value * result.CalculatedRate;
                }
            }

            return totals;
        }

        private void AccumulateBaseResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults,
            ResourceType otherResourceType, decimal factor, IDictionary<ResourceType, decimal> totals, int depth)
        {
            foreach (var quantity in _resourceQuantities)
            {
                if (!resourceResults.TryGetValue(quantity.Key, out var result))
                {
                    continue;
                }

                if (result.ResourceType == ResourceType.Group)
                {
                    // Groups hold their members' usage per unit of the group; a group found inside
                    // itself is not followed again.
                    if (result.ResourceUsage != null && !ReferenceEquals(result.ResourceUsage, this) && depth < 32)
                    {
                        result.ResourceUsage.AccumulateBaseResourceTypeTotals(resourceResults, otherResourceType, factor * quantity.Value, totals, depth + 1);
                    }

                    continue;
                }

                var type = result.ResourceType == ResourceType.Other ? otherResourceType : result.ResourceType;
                totals.TryGetValue(type, out var total);
                totals[type] = total + quantity.Value * factor * result.CalculatedRate;
            }
        }

        private static void Add<TKey>(IDictionary<TKey, decimal> quantities, TKey key, decimal quantity)
        {
            quantities.TryGetValue(key, out var current);
            quantities[key] = current + quantity;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ResourceUsage other
                   && SameContent(_resourceQuantities, other._resourceQuantities)
                   && SameContent(_unitQuantities, other._unitQuantities);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 17;
                foreach (var quantity in _resourceQuantities)
                {
                    hash ^= quantity.Key.GetHashCode() ^ quantity.Value.GetHashCode();
                }

                return hash * 31 + _resourceQuantities.Count;
            }
        }

        private static bool SameContent<TKey>(IDictionary<TKey, decimal> left, IDictionary<TKey, decimal> right)
        {
            return left.Count == right.Count
                   && left.All(i => right.TryGetValue(i.Key, out var value) && value == i.Value);
        }
    }
}
