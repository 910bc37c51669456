/*
 * Extends the item calculator context with a read-only ISpreadGroupSpreadItem property.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public interface ISpreadGroupSpreadItemCalculatorContext : ISpreadItemCalculatorContext
    {
        ISpreadGroupSpreadItem SpreadGroupSpreadItem { get; }
    }
}
