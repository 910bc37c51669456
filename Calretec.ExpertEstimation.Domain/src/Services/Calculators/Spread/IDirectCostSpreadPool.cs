/*
 * Extends the sell-rate-aware pool with six settable sub-pools, one for each spread a direct total
 * can be excluded from: margin, overhead, pre-adjustment, post-adjustment, risk and opportunities,
 * and hidden items.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using Calretec.ExpertEstimation.Enums;

    public interface IDirectCostSpreadPool : ISellRateAwareSpreadPool
    {
        ISpreadPool DirectTotalExcludedFromMarginSpread { get; set; }

        ISpreadPool DirectTotalExcludedFromOverheadSpread { get; set; }

        ISpreadPool DirectTotalExcludedFromPreAdjustmentSpread { get; set; }

        ISpreadPool DirectTotalExcludedFromPostAdjustmentSpread { get; set; }

        ISpreadPool DirectTotalExcludedFromRiskAndOpportunitiesSpread { get; set; }

        ISpreadPool DirectTotalExcludedFromHiddenItemSpread { get; set; }
    }
}
