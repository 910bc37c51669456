/*
 * Moves the value a spread pool holds under resource types that have no direct total onto the
 * pool's remaining resource types, in proportion to their current totals. Subclasses supply
 * selectors over ISpreadPools: the pool to change, the per-type totals to read, and optionally a
 * pool with per-type unit and carbon factor lookups. Execute runs the virtual ExecuteInternal,
 * which by default runs the reallocation. Each selector is evaluated again against context.Pools
 * at every use, and the selected pools are changed in place. A message listing the moved amounts
 * is created before any pool changes. When a unit pool is supplied, the moved types' unit and
 * carbon factor lookups are shared out in the same proportions and then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public abstract class NonSpreadableResourceTypeDistributionStrategyBase : INonSpreadableResourceTypeDistributionStrategy
    {
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

        protected NonSpreadableResourceTypeDistributionStrategyBase(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
        {
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
        }

        /// <summary>
        /// Each selector is called with context.Pools at the point of use rather than cached, so it
        /// must return the same live objects on every call.
        /// </summary>
        protected abstract Func<ISpreadPools, ISpreadPool> SpreadPool { get; }
        protected abstract Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust { get; }
        /// <summary>
        /// May be null, or may return null, to skip the unit and carbon factor step.
        /// </summary>
        protected abstract Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits { get; }

        /// <summary>
        /// Subclasses can override ExecuteInternal to add steps, and can still call the protected
        /// reallocation method from there.
        /// </summary>
        public void Execute(ISpreadCalculatorContext context, IEnumerable<ResourceType> resourceTypesWithoutDirectTotal)
        {
            ExecuteInternal(context, resourceTypesWithoutDirectTotal);
        }

        protected virtual void ExecuteInternal(ISpreadCalculatorContext context, IEnumerable<ResourceType> resourceTypesWithoutDirectTotal)
        {
            ReallocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal);
        }

        protected void ReallocateResourceTypeValueThatCannotBeSpread(ISpreadCalculatorContext context, IEnumerable<ResourceType> resourceTypesWithoutDirectTotal)
        {
            // Values are cast to decimal? so that the Sum below gives a nullable total that
            // IsNullOrZero can test; an empty match sums to 0.
            var typesNeedingReAllocation = ResourceTypeTotalsToAdjust(context.Pools).Where(r => resourceTypesWithoutDirectTotal.Contains(r.Key)).ToDictionary(k => k.Key, v => (decimal?)v.Value);

            var totalAmountNeedingReAllocation = typesNeedingReAllocation.Sum(r => r.Value);
            // Nothing to move means no message and no change to any pool or lookup.
            if (totalAmountNeedingReAllocation.IsNullOrZero())
                return;

            _spreadCalculatorProjectMessageCreator.GenerateResourceTypesAllocatedToAlternativeResourceTypesMessage(context, SpreadPool(context.Pools).Name, typesNeedingReAllocation);

            // The receiving set is every type in the totals that is not in the passed list,
            // including types whose total is zero.
            var resourceTypeTotalsNotNeedingReAllocation = ResourceTypeTotalsToAdjust(context.Pools).Where(r => !resourceTypesWithoutDirectTotal.Contains(r.Key)).ToDictionary(k => k.Key, v => (decimal?)v.Value);
            // Example: remaining B=60 and C=40 sum to 100; if the values returned are shares of
            // 0.6 and 0.4, then moving A=30 adds 18 to B and 12 to C.
            var resourceTypeTotalsToReceiveReAllocation = resourceTypeTotalsNotNeedingReAllocation.CalculateResourceTypeProportionsOfTotal(resourceTypeTotalsNotNeedingReAllocation.Sum(t => t.Value).GetValueOrDefault(), true);

            // The moved types are removed first and then the scaled shares are added, so the
            // pool's overall total is kept when the shares sum to 1.
            SpreadPool(context.Pools).RemoveResourceTypeValueFromPool(typesNeedingReAllocation);
            SpreadPool(context.Pools).AddResourceTypeValueToPool(resourceTypeTotalsToReceiveReAllocation.ToDictionary(k => k.Key, v => (v.Value * totalAmountNeedingReAllocation)));

            // The null-conditional call covers both a null selector and a selector that returns
            // null.
            if (SpreadPoolWithUnits?.Invoke(context.Pools) != null)
            {
                // The moved types' per-type lookups are merged by MergeDecimalLookups into one
                // lookup, and the same is done for carbon factors.
                var typesNeedingReAllocationUnitSpread = SpreadPoolWithUnits(context.Pools).PoolUnitsPerResourceType.Where(k => typesNeedingReAllocation.ContainsKey(k.Key)).Select(k => k.Value).MergeDecimalLookups();
                var typesNeedingReAllocationCarbonFactorSpread = SpreadPoolWithUnits(context.Pools).PoolCarbonFactorsPerResourceType.Where(k => typesNeedingReAllocation.ContainsKey(k.Key)).Select(k => k.Value).MergeDecimalLookups();

                //Spread Unit out to new resource types
                foreach (var resourceTypeTotalToReceiveReAllocation in resourceTypeTotalsToReceiveReAllocation)
                {
                    foreach (var type in typesNeedingReAllocationUnitSpread)
                    {
                        // The receiving type's lookup is read with the indexer, with no fallback,
                        // so each receiving type is expected to already have an entry.
                        var originalUnitPool = SpreadPoolWithUnits(context.Pools).PoolUnitsPerResourceType[resourceTypeTotalToReceiveReAllocation.Key];
                        if (!originalUnitPool.ContainsKey(type.Key))
                        {
                            // A key is seeded with 0 so that the += below can add to it.
                            originalUnitPool.Add(type.Key, 0);
                        }

                        // Example: a merged unit value of 10 and a receiving share of 0.6 add 6 to
                        // that type's lookup.
                        originalUnitPool[type.Key] += type.Value * resourceTypeTotalToReceiveReAllocation.Value.GetValueOrDefault();
                    }

                    foreach (var type in typesNeedingReAllocationCarbonFactorSpread)
                    {
                        var originalCarbonFactorPool = SpreadPoolWithUnits(context.Pools).PoolCarbonFactorsPerResourceType[resourceTypeTotalToReceiveReAllocation.Key];
                        if (!originalCarbonFactorPool.ContainsKey(type.Key))
                        {
                            originalCarbonFactorPool.Add(type.Key, 0);
                        }

                        originalCarbonFactorPool[type.Key] += type.Value * resourceTypeTotalToReceiveReAllocation.Value.GetValueOrDefault();
                    }
                }

                //Clear Unit and Carbon Factor Lookups for Unspreadable Resource Types
                SpreadPoolWithUnits(context.Pools).PoolUnitsPerResourceType.Where(k => typesNeedingReAllocation.ContainsKey(k.Key)).ForEach(kvp => kvp.Value.Clear());
                // The lookups are cleared only after they have been shared out, so the moved types
                // keep no units or carbon factors for value they no longer hold.
                foreach (var carbonPool in SpreadPoolWithUnits(context.Pools).PoolCarbonFactorsPerResourceType.Where(k => typesNeedingReAllocation.ContainsKey(k.Key)))
                {
                    carbonPool.Value.Clear();
                }
            }
        }
    }
}
