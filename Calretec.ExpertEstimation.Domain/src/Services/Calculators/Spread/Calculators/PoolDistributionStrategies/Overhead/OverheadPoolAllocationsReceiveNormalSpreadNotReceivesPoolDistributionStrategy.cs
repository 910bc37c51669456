/*
 * Gives no normal overhead share to an item that does not receive overhead spread, when
 * allocations are set to receive normal spread. The calculation type is not checked here. Every
 * non-group resource type gets 0. Because AllocationsReceiveNormalSpread is true, the base Execute
 * keeps these zeros rather than clearing them before it adds any specific allocation.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Overhead
{
    public class
        OverheadPoolAllocationsReceiveNormalSpreadNotReceivesPoolDistributionStrategy : OverheadPoolAllocationPoolDistributionStrategyBase
    {
        public OverheadPoolAllocationsReceiveNormalSpreadNotReceivesPoolDistributionStrategy(ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactors)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactors)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread
                   && !itemContext.SpreadItem.ReceivesOverheadSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            itemContext.SpreadItem.BaseResourceTypeTotals.CalculateResourceTypeProportionsOfTotal(itemContext.SpreadItem.EstimatedTotal, true);
            // The zero dictionary is keyed by the non-group resource types from the constants, not
            // by the keys of the item's own totals.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0);
        }
    }
}
