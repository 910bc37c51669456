/*
 * Copies hidden-item spread results into the output: the regular values, the combined specific
 * allocation values and the per-source map.
 */
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies
{
    public class HiddenSpreadValueAssignmentStrategy : IPoolSpreadValueAssignmentStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext)
        {
            // GetValueOrDefault turns each null amount into 0, so the output holds plain decimals
            // for every key the input had.
            itemContext.CalculationOutputResult.HiddenItemSpread.RegularSpreadValue = itemContext.SpreadResult.AllocatedHiddenItems
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());

            // Each source's per-type map is merged into one per-type map by
            // CombineResourceTypeTotalCollections before nulls become 0.
            itemContext.CalculationOutputResult.HiddenItemSpread.SpecificAllocationValue = itemContext.SpreadResult.SpecificallyAllocatedHiddenItems
                .Values
                .CombineResourceTypeTotalCollections()
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());

            // The per-source dictionary is assigned by reference, not copied.
            itemContext.CalculationOutputResult.HiddenItemSpread.SpecificAllocationValueBySourceId = itemContext.SpreadResult.SpecificallyAllocatedHiddenItems;
        }
    }
}
