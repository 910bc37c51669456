/*
 * Copies overhead spread results into the output: regular allocated overhead with nulls as 0, the
 * per-source specific allocations merged into one per-type map with nulls as 0, and the per-source
 * map itself, assigned by reference.
 */
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies
{
    public class OverheadSpreadValueAssignmentStrategy : IPoolSpreadValueAssignmentStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext)
        {
            itemContext.CalculationOutputResult.OverheadSpread.RegularSpreadValue = itemContext.SpreadResult.AllocatedOverhead
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());

            // CombineResourceTypeTotalCollections merges the per-source maps before null values
            // are replaced by 0.
            itemContext.CalculationOutputResult.OverheadSpread.SpecificAllocationValue = itemContext.SpreadResult.SpecificallyAllocatedOverhead
                .Values
                .CombineResourceTypeTotalCollections()
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());

            itemContext.CalculationOutputResult.OverheadSpread.SpecificAllocationValueBySourceId = itemContext.SpreadResult.SpecificallyAllocatedOverhead;
        }
    }
}
