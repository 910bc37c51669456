/*
 * Defines one void Calculate operation over the shared spread context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals
{
    public interface ICvPercentageCalculator
    {
        void Calculate(ISpreadCalculatorContext context);
    }
}
