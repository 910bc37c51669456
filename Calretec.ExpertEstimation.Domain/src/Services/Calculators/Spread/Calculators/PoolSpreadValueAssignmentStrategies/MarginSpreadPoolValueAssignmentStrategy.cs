/*
 * Fills the output's margin section from the spread result. The regular spread value combines
 * allocated margin, margin from resources with sell rates, and either specific extra margin or
 * specific override margin, chosen by whether the override total is zero. The separate maps are
 * then assigned and passed to AddRangeIfKeysNotPresent with a zero-valued map keyed by every
 * ResourceType except Group. Of the extra and override maps, the one not chosen is set to that
 * zero map.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies
{
    public class MarginSpreadPoolValueAssignmentStrategy : IPoolSpreadValueAssignmentStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext)
        {
            // Group is left out of the zero-valued map, so it never receives a fill entry.
            var emptyDictionary = Enum.GetValues(typeof(ResourceType))
                .Cast<ResourceType>()
                .Except(new[] { ResourceType.Group })
                .ToDictionary(i => i, i => (decimal?)0);

            // This runs before AddRangeIfKeysNotPresent is called on the maps below. Those
            // assignments share SpreadResult's dictionary instances, so the later calls also
            // change SpreadResult's dictionaries.
            itemContext.CalculationOutputResult.MarginSpread.RegularSpreadValue = CombineItemMarginValues(itemContext)
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());

            itemContext.CalculationOutputResult.MarginSpread.AllocatedMargin = itemContext.SpreadResult.AllocatedMargin;
            itemContext.CalculationOutputResult.MarginSpread.AllocatedMargin.AddRangeIfKeysNotPresent(emptyDictionary);

            itemContext.CalculationOutputResult.MarginSpread.AllocatedMarginFromResourcesWithSellRates = itemContext.SpreadResult.AllocatedMarginFromResourcesWithSellRates;
            itemContext.CalculationOutputResult.MarginSpread.AllocatedMarginFromResourcesWithSellRates.AddRangeIfKeysNotPresent(emptyDictionary);

            // With no override margin, extra margin is reported and override is set to zeros;
            // otherwise the reverse. This matches the choice made in CombineItemMarginValues.
            if (itemContext.SpreadResult.AllocatedSpecificOverrideMarginTotal.IsZero())
            {
                itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificExtraMargin = itemContext.SpreadResult.AllocatedSpecificExtraMargin;
                itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificExtraMargin.AddRangeIfKeysNotPresent(emptyDictionary);

                itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificOverrideMargin = emptyDictionary;
                return;
            }

            itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificExtraMargin = emptyDictionary;

            itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificOverrideMargin = itemContext.SpreadResult.AllocatedSpecificOverrideMargin;
            itemContext.CalculationOutputResult.MarginSpread.AllocatedSpecificOverrideMargin.AddRangeIfKeysNotPresent(emptyDictionary);
        }

        /// <summary>
        /// Builds the three maps using the same extra-or-override choice as Execute and merges them
        /// per resource type through CombineResourceTypeTotalCollections.
        /// </summary>
        protected IDictionary<ResourceType, decimal?> CombineItemMarginValues(ISpreadItemCalculatorContext itemContext)
        {
            return new[] { itemContext.SpreadResult.AllocatedMargin,
                                    itemContext.SpreadResult.AllocatedMarginFromResourcesWithSellRates,
                                    itemContext.SpreadResult.AllocatedSpecificOverrideMarginTotal.IsZero()
                                        ? itemContext.SpreadResult.AllocatedSpecificExtraMargin
                                        : itemContext.SpreadResult.AllocatedSpecificOverrideMargin }
                .CombineResourceTypeTotalCollections();
        }
    }
}
