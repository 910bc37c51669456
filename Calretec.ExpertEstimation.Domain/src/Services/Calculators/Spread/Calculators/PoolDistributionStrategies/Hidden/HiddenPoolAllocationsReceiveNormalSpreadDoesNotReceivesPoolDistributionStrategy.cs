/*
 * Supplies a zero hidden-pool amount per non-group resource type for an item that does not receive
 * hidden spread while the settings let allocations receive normal spread. No factor or totals are
 * read, so the result does not depend on the spread calculation type or on the allocations-before
 * setting.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Hidden
{
    public class HiddenPoolAllocationsReceiveNormalSpreadDoesNotReceivesPoolDistributionStrategy : HiddenPoolDistributionStrategyBase
    {
        public HiddenPoolAllocationsReceiveNormalSpreadDoesNotReceivesPoolDistributionStrategy(
            ISpreadUnitsCalculator spreadUnitsCalculator,
            ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
            IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // The strategy for the false setting uses the same test except for
            // AllocationsReceiveNormalSpread, so together the two match every item that does not
            // receive hidden spread.
            return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread &&
                   !itemContext.SpreadItem.ReceivesHiddenItemSpread;
        }

        protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue(ISpreadCalculatorContext context,
            ISpreadItemCalculatorContext itemContext)
        {
            // The explicit cast to decimal? makes the dictionary's value type match the
            // IDictionary<ResourceType, decimal?> return type.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?) decimal.Zero);
        }
    }
}
