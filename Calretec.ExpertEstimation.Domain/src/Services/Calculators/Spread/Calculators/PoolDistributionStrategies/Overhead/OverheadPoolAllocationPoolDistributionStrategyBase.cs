/*
 * Runs the overhead step for one spread item. A subclass works out the item's normal share of the
 * overhead pool per resource type. Units and carbon factors are then derived from that share, and
 * any specific overhead allocation the item carries is layered on last. Execute depends on this
 * order, because the units and carbon calculators read AllocatedOverhead through their selectors.
 * The specific-allocation branch also changes the shared pools in the context.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Overhead
{
    public abstract class OverheadPoolAllocationPoolDistributionStrategyBase : PoolDistributionStrategyBase
    {
        private readonly ISpreadUnitsCalculator _spreadUnitsCalculator;
        private readonly ISpreadCarbonFactorsCalculator _spreadCarbonFactorsCalculator;
        protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators;
        protected abstract IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);

        protected OverheadPoolAllocationPoolDistributionStrategyBase(ISpreadUnitsCalculator spreadUnitsCalculator, ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator, IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
        {
            _spreadUnitsCalculator = spreadUnitsCalculator;
            PoolFactorCalculators = poolFactorCalculators;
            _spreadCarbonFactorsCalculator = spreadCarbonFactorsCalculator;
        }

        public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            itemContext.SpreadResult.AllocatedOverhead = CalculateAllocatedValue(context, itemContext);
            // This fills OverheadUnits from the AllocatedOverhead just set, using the overhead
            // pool and the configured calculation type. The next call does the same for carbon
            // factors.
            _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
                i => i.AllocatedOverhead,
                i => i.OverheadUnits,
                context.Pools.Overhead, context.SpreadCalculatorSettings.SpreadCalculationType);
            _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult,
                i => i.AllocatedOverhead,
                i => i.OverheadCarbonFactors,
                context.Pools.Overhead, context.SpreadCalculatorSettings.SpreadCalculationType);

            //AllocationsWithOwnOverheadSpread
            if (itemContext.SpecificOverheadAllocation?.IsNullOrEmpty() == false)
            {
                // A null SpecificOverheadAllocation makes the test above evaluate to null rather
                // than false, so items with no allocation or an empty one skip this block. When
                // allocations do not also receive normal spread, the normal share and its units
                // and carbon factors are cleared, leaving only the specific allocation.
                if (!context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread)
                {
                    itemContext.SpreadResult.AllocatedOverhead.Clear();
                    itemContext.SpreadResult.OverheadUnits.Clear();
                    itemContext.SpreadResult.OverheadCarbonFactors.Clear();
                }
                itemContext.SpreadResult.SpecificallyAllocatedOverhead.AddResourceTypeValueBySourceId(itemContext.SpecificOverheadAllocation);
                // Units and carbon factors for the specific allocation are looked up by the item's
                // id. An item with no entry leaves those totals unchanged.
                if (context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeUnitTotalsBySourceIdByAllocationId
                    .TryGetValue(itemContext.SpreadItem.Id, out var specificUnits))
                {
                    itemContext.SpreadResult.OverheadUnitsSpecificallyAllocated.AddResourceTypeUnitValueBySourceId(specificUnits);
                }
                if (context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeCarbonFactorTotalsBySourceIdByAllocationId
                    .TryGetValue(itemContext.SpreadItem.Id, out var specificCarbon))
                {
                    itemContext.SpreadResult.OverheadCarbonFactorsSpecificallyAllocated.AddResourceTypeCarbonFactorValueBySourceId(specificCarbon);
                }
                // The item's base totals are taken out of the pool of direct totals receiving
                // specific overhead. Its specific allocation, summed across sources, is added to
                // the overhead pool.
                context.Pools.DirectTotalReceivingSpecificOverheadAllocation.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
                context.Pools.Overhead.Pool.AddResourceTypeValueToPool(itemContext.SpecificOverheadAllocation.Values.CombineResourceTypeTotalCollections());
            }
        }

        public override SpreadPoolType PoolType => SpreadPoolType.Overhead;
    }
}
