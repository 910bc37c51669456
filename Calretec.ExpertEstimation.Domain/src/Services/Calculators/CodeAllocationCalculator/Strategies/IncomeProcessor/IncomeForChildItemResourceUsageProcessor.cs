/*
 * Spreads income already applied to an effective parent item down to that parent's child resource
 * usage. Each child resource quantity is scaled by the share of the parent's sell value that the
 * income covers. Group resources are left out of both the parent sum and the child loop.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public class IncomeForChildItemResourceUsageProcessor : IIncomeForChildItemResourceUsageProcessor, IAmACodeAllocationCalculatorDependency
    {
        public IncomeForChildItemResourceUsageProcessor()
        {
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal incomeAllocated, ICodeAllocationValueAccumulator usage)
        {
            // Without a parent sell total there is nothing to spread, so no income is applied.
            if (itemContext.EffectiveParentItemContext.EffectiveParentItemSpreadResult?.SellTotal is null)
            {
                return;
            }

            // Sell value of the parent's non-group resources, quantity times the item's sell rate;
            // for example A 2 at rate 10 and B 3 at rate 5 give a sum of 35.
            var sum = itemContext.EffectiveParentItemContext.EffectiveParentItemCalculationModel.CostEstimateResourceUsage.ResourceQuantities.Where(rq => context.ResourcesById[rq.Key].ResourceType != ResourceType.Group)
                .Sum(rq => rq.Value * itemContext.ResourceSellRatesById[rq.Key]);

            // Income per unit of sell value, and zero when the sum is near zero so there is no
            // division by zero; with incomeAllocated 70 and sum 35 the factor is 2.
            var factor = sum.IsApproxZero() ? decimal.Zero : incomeAllocated / sum;

            foreach (var rq in itemContext.EffectiveParentItemContext.ChildItemResourceUsage.ResourceQuantities.Where(rq =>  context.ResourcesById[rq.Key].ResourceType != ResourceType.Group))
            {
                var resourceRate = itemContext.ResourceSellRatesById[rq.Key];
                var itemResourceQuantity = rq.Value;
                // Each child quantity is scaled by the factor and recorded against the parent
                // item's id, so a child A of 1 gives ApplyIncome(parentId, 2, 10). A zero factor
                // still calls ApplyIncome with a zero quantity.
                usage.ApplyIncome(itemContext.EffectiveParentItemContext.EffectiveParentItemCalculationModel.Id, itemResourceQuantity * factor, resourceRate);
            }
        }
    }
}
