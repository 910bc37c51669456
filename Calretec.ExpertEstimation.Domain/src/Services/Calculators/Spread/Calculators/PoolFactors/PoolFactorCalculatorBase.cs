/*
 * Computes spread multipliers for pools. Each concrete calculator declares three selection keys:
 * the pool, the allocations-receive-normal-spread flag and the include-specific-allocation flag.
 * UseThisStrategy lets a caller pick the calculator whose keys all match. The two protected
 * helpers build a base from direct totals plus overhead and hidden specific allocation totals,
 * minus the exclusion pools passed in. They return (base + pool) / base, either for the whole
 * estimate or for one ResourceType. A base that is zero or near zero yields a factor of 0 instead
 * of a division error.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors
{
    /// <summary>
    /// Subclasses supply both CalculateFactor overloads and the three selection keys that
    /// UseThisStrategy compares.
    /// </summary>
    public abstract class PoolFactorCalculatorBase : IPoolFactorCalculator
    {
        public abstract decimal CalculateFactor(ISpreadCalculatorContext context);
        public abstract decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType);
        public abstract SpreadPoolType Pool { get; }
        public abstract bool? AllocationsReceiveNormalSpread { get; }
        public abstract bool IncludingSpecificAllocationValue { get; }

        /// <summary>
        /// A null AllocationsReceiveNormalSpread matches only a null argument, because nullable
        /// equality treats null == null as true and null == false as false.
        /// </summary>
        public bool UseThisStrategy(SpreadPoolType spreadPoolType, bool includingSpecificAllocationValue, bool? allocationsReceiveNormalSpread)
        {
            return spreadPoolType == this.Pool
                && allocationsReceiveNormalSpread == this.AllocationsReceiveNormalSpread
                && includingSpecificAllocationValue == this.IncludingSpecificAllocationValue;
        }

        protected decimal CalculateTotalFactorIncludingSpecificAllocationsForPool(ISpreadCalculatorContext context, ISpreadPool pool, ISpreadPool directTotalExclusionPool, ISpreadPool overheadSpecificAllocationsExclusionPool, ISpreadPool hiddenSpecificAllocationsExclusionPool, bool excludeTotalWithSell = false)
        {
            // Base = direct total (only resources without sell rates when excludeTotalWithSell is
            // set) minus direct exclusions, plus overhead and hidden specific allocations, minus
            // their excluded parts. Example: direct 1000, direct exclusion 100, overhead
            // allocations 200, hidden 50, and exclusions 30 and 20 give a base of 1100.
            var total = ((excludeTotalWithSell
                                       ? context.Pools.Direct.ResourcesWithoutSellRates.Total
                                       : context.Pools.Direct.Total) - directTotalExclusionPool.Total)
                        + context.Pools.Overhead.SpecificAllocationPool.Total + context.Pools.HiddenItem.SpecificAllocationPool.Total
                        - overheadSpecificAllocationsExclusionPool.Total - hiddenSpecificAllocationsExclusionPool.Total;

            // With that base of 1100 and a pool total of 220, the factor is 1320 / 1100 = 1.2. A
            // base that IsApproxZero reports as zero returns 0 instead of dividing.
            return total.IsApproxZero()
                ? decimal.Zero
                : (total + pool.Total) / total;
        }

        protected decimal CalculateResourceTypeFactorIncludingAllocationsForPool(ISpreadCalculatorContext context, ResourceType resourceType, ISpreadPool pool, ISpreadPool directTotalExclusionPool, ISpreadPool overheadSpecificAllocationExcludedPool, ISpreadPool hiddenSpecificAllocationExcludedPool, bool excludeTotalWithSell = false)
        {
            // Each dictionary lookup falls back to zero when the resource type has no entry, so
            // types absent from a pool neither throw nor contribute.
            var resourcesWithSellRates = context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;
            var resourcesWithoutSellRates = context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals[resourceType] : decimal.Zero;

            // Matches the total helper: the with-sell-rates share is dropped when
            // excludeTotalWithSell is true.
            var directSpecificAllocationSum = excludeTotalWithSell ? resourcesWithoutSellRates : (resourcesWithoutSellRates + resourcesWithSellRates);

            var hiddenTotalSpecificAllocationSum = context.Pools.HiddenItem.SpecificAllocationPool.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.HiddenItem.SpecificAllocationPool.ResourceTypeTotals[resourceType] : decimal.Zero;
            var overheadTotalSpecificAllocationSum = context.Pools.Overhead.SpecificAllocationPool.ResourceTypeTotals.ContainsKey(resourceType) ? context.Pools.Overhead.SpecificAllocationPool.ResourceTypeTotals[resourceType] : decimal.Zero;

            var hiddenExcludedSpecificAllocationSum = hiddenSpecificAllocationExcludedPool.ResourceTypeTotals.ContainsKey(resourceType) ? hiddenSpecificAllocationExcludedPool.ResourceTypeTotals[resourceType] : decimal.Zero;
            var overheadExcludedSpecificAllocationSum = overheadSpecificAllocationExcludedPool.ResourceTypeTotals.ContainsKey(resourceType) ? overheadSpecificAllocationExcludedPool.ResourceTypeTotals[resourceType] : decimal.Zero;

            var directExcludedTotalSum = directTotalExclusionPool.ResourceTypeTotals.ContainsKey(resourceType) ? directTotalExclusionPool.ResourceTypeTotals[resourceType] : decimal.Zero;

            // Same base as the total helper, restricted to this resource type's entries.
            var specificAllocationSum = directSpecificAllocationSum - directExcludedTotalSum
                                        - hiddenExcludedSpecificAllocationSum - overheadExcludedSpecificAllocationSum
                                        + hiddenTotalSpecificAllocationSum + overheadTotalSpecificAllocationSum;

            var poolTotalSum = pool.ResourceTypeTotals.ContainsKey(resourceType) ? pool.ResourceTypeTotals[resourceType] : decimal.Zero;

            // Returns 0 when the per-type base is approximately zero, otherwise (base + this
            // type's pool share) / base.
            return specificAllocationSum.IsApproxZero()
                ? decimal.Zero
                : (specificAllocationSum + poolTotalSum) / specificAllocationSum;
        }
    }
}
