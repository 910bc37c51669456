/*
 * Declares one void step that computes matrix sell rates from the spread context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public interface IMatrixSellRateCalculator
    {
        void Calculate(ISpreadCalculatorContext context);
    }
}
