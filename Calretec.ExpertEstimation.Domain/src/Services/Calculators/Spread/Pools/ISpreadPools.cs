/*
 * Groups the pools of a spread. The overhead and hidden item pools carry specific allocations. The
 * margin, pre-margin and post-margin adjustment, risk and opportunity, and direct totals receiving
 * specific overhead or hidden allocation pools are plain. There is also a decimal
 * TotalValueToAllocate.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public interface ISpreadPools
    {
        IDirectCostSpreadPool Direct { get; }
        ISpreadPoolWithSpecificAllocations Overhead { get; }
        ISpreadPoolWithSpecificAllocations HiddenItem { get; }
        ISpreadPool Margin { get; }
        ISpreadPool PostmarginAdjustment { get; }
        ISpreadPool DirectTotalReceivingSpecificOverheadAllocation { get; }
        ISpreadPool DirectTotalReceivingSpecificHiddenAllocation { get; }
        ISpreadPool RiskAndOpportunity { get; }
        ISpreadPool PremarginAdjustment { get; }
        decimal TotalValueToAllocate { get; }
    }
}
