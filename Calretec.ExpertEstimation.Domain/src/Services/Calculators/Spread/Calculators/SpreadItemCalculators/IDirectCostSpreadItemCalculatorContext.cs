/*
 * Extends the item calculator context with a DirectCostSpreadItem property of the same type as the
 * base SpreadItem.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public interface IDirectCostSpreadItemCalculatorContext : ISpreadItemCalculatorContext
    {
        IDirectScheduleItemForSpreadCalculations DirectCostSpreadItem { get; }
    }
}
