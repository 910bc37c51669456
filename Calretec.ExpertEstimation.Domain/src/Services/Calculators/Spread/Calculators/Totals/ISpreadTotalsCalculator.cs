/*
 * Defines one void Calculate operation for spread totals on the shared context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals
{
    public interface ISpreadTotalsCalculator
    {
        void Calculate(ISpreadCalculatorContext context);
    }
}
