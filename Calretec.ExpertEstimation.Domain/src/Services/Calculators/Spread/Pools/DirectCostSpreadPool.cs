/*
 * Groups the named spread pools that track direct cost value. Two pools split resource value by
 * whether the resources carry sell rates. Six more pools hold direct value excluded from hidden
 * item, overhead, risk and opportunity, pre-adjustment, margin and post-adjustment spreading. The
 * constructor builds every pool with a display name from one shared prefix, and Total reads the
 * two resource pools live on each access.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public class DirectCostSpreadPool : IDirectCostSpreadPool
    {
        /// <summary>
        /// Shared prefix for all eight pool names, so every pool's display name starts the same
        /// way.
        /// </summary>
        private const string DirectCostPoolName = "Direct Cost";

        /// <summary>
        /// After construction every pool property is non-null, but the public setters let callers
        /// swap any pool out later.
        /// </summary>
        public DirectCostSpreadPool()
        {
            ResourcesWithSellRates = new SpreadPool($"{DirectCostPoolName} Value From Resources With Sell Rates");
            ResourcesWithoutSellRates = new SpreadPool($"{DirectCostPoolName} Value From Resources Without Sell Rates");
            DirectTotalExcludedFromHiddenItemSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Hidden Item Spreading");
            DirectTotalExcludedFromOverheadSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Overhead Spreading");
            DirectTotalExcludedFromRiskAndOpportunitiesSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Risk & Opportunity Spreading");
            DirectTotalExcludedFromPreAdjustmentSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Preadjustment Spreading");
            DirectTotalExcludedFromMarginSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Margin Spreading");
            DirectTotalExcludedFromPostAdjustmentSpread = new SpreadPool($"{DirectCostPoolName} Value Excluded from Postadjustment Spreading");
        }

        /// <summary>
        /// Only the two resource pools are summed and the exclusion pools play no part; with 600 in
        /// the sell-rate pool and 400 in the other, Total is 1000 whatever the exclusion pools
        /// hold.
        /// </summary>
        public decimal Total => ResourcesWithSellRates.Total + ResourcesWithoutSellRates.Total;

        /// <summary>
        /// Total is recomputed on each read, so replacing either resource pool through its setter
        /// changes Total at once.
        /// </summary>
        public ISpreadPool ResourcesWithSellRates { get; set; }
        public ISpreadPool ResourcesWithoutSellRates { get; set; }
        public ISpreadPool DirectTotalExcludedFromMarginSpread { get; set; }
        public ISpreadPool DirectTotalExcludedFromOverheadSpread { get; set; }
        public ISpreadPool DirectTotalExcludedFromPreAdjustmentSpread { get; set; }
        public ISpreadPool DirectTotalExcludedFromPostAdjustmentSpread { get; set; }
        public ISpreadPool DirectTotalExcludedFromRiskAndOpportunitiesSpread { get; set; }
        public ISpreadPool DirectTotalExcludedFromHiddenItemSpread { get; set; }
    }
}
