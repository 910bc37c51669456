/*
 * Groups the named spread pools that collect direct cost value. Two pools split the value by
 * whether resources carry sell rates, and six hold value kept out of one particular kind of
 * spread. The constructor creates every pool with a descriptive name built from one shared prefix.
 * The public setters let callers replace any pool afterwards.
 */
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class DirectCostSpreadPool : IDirectCostSpreadPool
    {
        /// <summary>
        /// Every pool name starts with this shared prefix.
        /// </summary>
        const string DirectCostPoolName = "Direct Cost";

        public DirectCostSpreadPool()
        {
            ResourcesWithSellRates = new SpreadPool(string.Format("{0} Value From Resources With Sell Rates", DirectCostPoolName));
            ResourcesWithoutSellRates = new SpreadPool(string.Format("{0} Value From Resources Without Sell Rates", DirectCostPoolName));
            DirectTotalExcludedFromHiddenItemSpread = new SpreadPool(string.Format("{0} Value Excluded from Hidden Item Spreading", DirectCostPoolName));
            DirectTotalExcludedFromOverheadSpread = new SpreadPool(string.Format("{0} Value Excluded from Overhead Spreading", DirectCostPoolName));
            DirectTotalExcludedFromRiskAndOpportunitiesSpread = new SpreadPool(string.Format("{0} Value Excluded from Risk & Opportunity Spreading", DirectCostPoolName));
            DirectTotalExcludedFromPreAdjustmentSpread = new SpreadPool(string.Format("{0} Value Excluded from Preadjustment Spreading", DirectCostPoolName));
            DirectTotalExcludedFromMarginSpread = new SpreadPool(string.Format("{0} Value Excluded from Margin Spreading", DirectCostPoolName));
            DirectTotalExcludedFromPostAdjustmentSpread = new SpreadPool(string.Format("{0} Value Excluded from Postadjustment Spreading", DirectCostPoolName));
        }

        /// <summary>
        /// Only the two sell-rate pools count, and the sum is recomputed on each read. For example,
        /// 600 with sell rates plus 400 without gives 1000. Amounts in the six exclusion pools add
        /// nothing to it.
        /// </summary>
        public decimal Total { get { return ResourcesWithSellRates.Total + ResourcesWithoutSellRates.Total; } }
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
