/*
 * Creates and holds the set of pools used by the spread calculation. These are a direct cost pool,
 * overhead and hidden item pools that carry specific allocations, margin, adjustment and risk
 * pools, and two pools of direct totals receiving specific allocations. All are built empty once
 * in the constructor and exposed through getters only.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public class SpreadPools : ISpreadPools
    {
        public SpreadPools()
        {
            Direct = new DirectCostSpreadPool();
            Overhead = new SpreadPoolWithSpecificAllocations("Overhead");
            HiddenItem = new SpreadPoolWithSpecificAllocations("Hidden Item");
            Margin = new SpreadPool("Margin");
            PostmarginAdjustment = new SpreadPool("Postmargin");
            RiskAndOpportunity = new SpreadPool("Risk And Opportunity");
            PremarginAdjustment = new SpreadPool("Premargin");
            DirectTotalReceivingSpecificOverheadAllocation = new SpreadPool("Direct Total Receiving Specific Overhead Allocations");
            DirectTotalReceivingSpecificHiddenAllocation = new SpreadPool("Direct Total Receiving Specific Hidden Item Allocations");
        }

        public IDirectCostSpreadPool Direct { get; }

        public ISpreadPoolWithSpecificAllocations Overhead { get; }

        public ISpreadPoolWithSpecificAllocations HiddenItem { get; }

        public ISpreadPool Margin { get; }

        public ISpreadPool PostmarginAdjustment { get; }

        public ISpreadPool DirectTotalReceivingSpecificOverheadAllocation { get; }

        public ISpreadPool DirectTotalReceivingSpecificHiddenAllocation { get; }

        public ISpreadPool RiskAndOpportunity { get; }

        public ISpreadPool PremarginAdjustment { get; }

        /// <summary>
        /// Recomputed on each read from the current totals of six pools. Direct and the two
        /// DirectTotalReceiving pools are left out, and Overhead and HiddenItem count only through
        /// their Pool member.
        /// </summary>
        public decimal TotalValueToAllocate
        {
            get
            {
                return Overhead.Pool.Total
                    + Margin.Total
                    + RiskAndOpportunity.Total
                    + PremarginAdjustment.Total
                    + PostmarginAdjustment.Total
                    + HiddenItem.Pool.Total;
            }
        }
    }
}
