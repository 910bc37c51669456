/*
 * Copies what is left in each spread pool, rounded, into the project's misallocated totals: hidden
 * items, overheads, margins, post-margin and pre-margin adjustments, and risks and opportunities.
 * It keeps no state and reads whatever the pools hold at the moment it is called.
 */
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Misallocation
{
    public class UnallocatedPoolValueCalculator : IUnallocatedPoolValueCalculator
    {
        public void Calculate(ISpreadCalculatorContext context)
        {
            // The hidden item and overhead pools hold their totals one level deeper, under Pool.
            context.ProjectSpreadResult.MisallocatedHiddenItems = context.Pools.HiddenItem.Pool.Total.Round();
            context.ProjectSpreadResult.MisallocatedOverheads = context.Pools.Overhead.Pool.Total.Round();
            context.ProjectSpreadResult.MisallocatedMargins = context.Pools.Margin.Total.Round();
            context.ProjectSpreadResult.MisallocatedPostMarginAdjustment = context.Pools.PostmarginAdjustment.Total.Round();
            context.ProjectSpreadResult.MisallocatedRiskAndOpportunities = context.Pools.RiskAndOpportunity.Total.Round();
            context.ProjectSpreadResult.MisallocatedPreMarginAdjustments = context.Pools.PremarginAdjustment.Total.Round();
        }
    }
}
