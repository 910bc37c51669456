/*
 * Computes the risk-and-opportunity pool factor including specific allocation values. It passes
 * the base helpers the RiskAndOpportunity pool and three risk-and-opportunity exclusion pools: the
 * direct one and those of the overhead and hidden specific allocation pools. It is selected for
 * the RiskOpportunity pool with a null allocations flag and the include flag true.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors.RiskAndOpportunity
{
    public class RiskAndOpportunitiesIncludingSpecificAllocationValuePoolFactorCalculator : PoolFactorCalculatorBase
    {
        public override SpreadPoolType Pool => SpreadPoolType.RiskOpportunity;
        public override bool? AllocationsReceiveNormalSpread => null;
        public override bool IncludingSpecificAllocationValue => true;
        public override decimal CalculateFactor(ISpreadCalculatorContext context)
        {
            // excludeTotalWithSell stays false, so the base counts the full direct total,
            // including resources with sell rates.
            return this.CalculateTotalFactorIncludingSpecificAllocationsForPool(context, context.Pools.RiskAndOpportunity, context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread, context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread, context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread);
        }

        public override decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType)
        {
            // The same pools are used per resource type, so the per-type base also keeps resources
            // with sell rates.
            return this.CalculateResourceTypeFactorIncludingAllocationsForPool(context, resourceType, context.Pools.RiskAndOpportunity, context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread, context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread, context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread);
        }
    }
}
