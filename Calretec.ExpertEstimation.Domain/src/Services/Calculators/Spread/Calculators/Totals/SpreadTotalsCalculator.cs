/*
 * Fills the project-level spread result by summing each non-summation item result, then derives
 * the effective markup. Tax and sell figures come from what earlier steps, such as the tax
 * strategies, left on each item. The markup is measured against the direct total with the
 * hidden-item pool removed, escalated when escalation is factored into spreading.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals
{
    public class SpreadTotalsCalculator : ISpreadTotalsCalculator
    {
        public void Calculate(ISpreadCalculatorContext context)
        {
            // Rows flagged IsSummation are excluded, and the array is taken once so every sum
            // below runs over the same rows.
            var costScheduleItemSpreadResults =
                context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.Values.Where(
                    i => !i.IsSummation)
                    .ToArray();

            // Summing nullable values skips nulls, so rate-only items with a null total or tax add
            // nothing.
            context.ProjectSpreadResult.SellTotal =
                costScheduleItemSpreadResults.Sum(i => i.SellTotal);

            context.ProjectSpreadResult.SellTotalIncludingTax =
                costScheduleItemSpreadResults.Sum(i => i.SellTotalIncludingTax);

            context.ProjectSpreadResult.TaxAmount =
                costScheduleItemSpreadResults.Sum(i => i.TaxAmount);

            context.ProjectSpreadResult.HiddenItemSpread =
                costScheduleItemSpreadResults.Sum(i => i.HiddenItemSpread.TotalValue);

            context.ProjectSpreadResult.OverheadSpread =
                costScheduleItemSpreadResults.Sum(i => i.OverheadSpread.TotalValue);

            context.ProjectSpreadResult.RiskAndOpportunitySpread =
                costScheduleItemSpreadResults.Sum(i => i.RiskAndOpportunitySpread.TotalValue);

            context.ProjectSpreadResult.PremarginAdjustmentSpread =
                costScheduleItemSpreadResults.Sum(i => i.PreMarginAdjustmentSpread.TotalValue);

            context.ProjectSpreadResult.MarginSpread =
                costScheduleItemSpreadResults.Sum(i => i.MarginSpread.TotalValue);

            context.ProjectSpreadResult.PostMarginAdjustmentSpread =
                costScheduleItemSpreadResults.Sum(i => i.PostMarginAdjustmentSpread.TotalValue);

            // The escalated direct total is used only when the context says escalation is factored
            // into spreading.
            var directTotal = context.IsEscalationFactoredInSpreading
                ? context.ProjectEstimatedCosts.DirectTotalIncludingEscalation
                : context.ProjectEstimatedCosts.DirectTotal;

            // Guards the division below for a zero direct total and for a direct total equal to
            // the hidden item pool.
            if (directTotal != 0 && directTotal != context.Pools.HiddenItem.InitialTotalValue)
            {
                if (context.ProjectSpreadResult.SellTotal.HasValue)
                {
                    // Markup is (sell − base) / base with base = direct − hidden pool; direct
                    // 1000, hidden 200, sell 1000 gives base 800 and (1000 − 800) / 800 = 0.25,
                    // then rounded. When the guard fails, EffectiveMarkup is not assigned and
                    // keeps whatever it held.
                    context.ProjectSpreadResult.EffectiveMarkup =
                        ((context.ProjectSpreadResult.SellTotal.Value -
                          (directTotal - context.Pools.HiddenItem.InitialTotalValue)) /
                         (directTotal - context.Pools.HiddenItem.InitialTotalValue)).Round();
                }
            }
        }
    }
}
