/*
 * Copies allocated post-margin adjustments into the output's regular spread value, keeping every
 * resource-type key and turning null amounts into 0 via GetValueOrDefault.
 */
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies
{
    public class PostMarginAdjustmentSpreadValueAssignmentStrategy : IPoolSpreadValueAssignmentStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext)
        {
            itemContext.CalculationOutputResult.PostMarginAdjustmentSpread.RegularSpreadValue = itemContext.SpreadResult.AllocatedPostmarginAdjustments
                .ToDictionary(k => k.Key, v => v.Value.GetValueOrDefault());
        }
    }
}
