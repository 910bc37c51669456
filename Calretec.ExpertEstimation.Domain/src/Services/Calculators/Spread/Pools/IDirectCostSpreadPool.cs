/*
 * Describes the direct cost pool as settable sub-pools. There is one sub-pool excluded from each
 * of the margin, overhead, pre-adjustment, post-adjustment, risk and opportunities and hidden item
 * spreads. There are also sub-pools for resources with and without sell rates, and a read-only
 * decimal Total.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public interface IDirectCostSpreadPool
    {
        ISpreadPool DirectTotalExcludedFromMarginSpread { get; set; }
        ISpreadPool DirectTotalExcludedFromOverheadSpread { get; set; }
        ISpreadPool DirectTotalExcludedFromPreAdjustmentSpread { get; set; }
        ISpreadPool DirectTotalExcludedFromPostAdjustmentSpread { get; set; }
        ISpreadPool DirectTotalExcludedFromRiskAndOpportunitiesSpread { get; set; }
        ISpreadPool DirectTotalExcludedFromHiddenItemSpread { get; set; }
        decimal Total { get; }
        ISpreadPool ResourcesWithSellRates { get; set; }
        ISpreadPool ResourcesWithoutSellRates { get; set; }
    }
}
