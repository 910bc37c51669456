/*
 * Defines a per-item step that takes the shared context, an allocation context and one item
 * carrying an allocation.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public interface ISpreadItemAllocationCalculator
    {
        void CalculateItem(
            ISpreadCalculatorContext context,
            ISpreadAllocationCalculatorContext itemContext,
            IScheduleItemForSpreadCalculations itemWithAllocation);
    }
}
