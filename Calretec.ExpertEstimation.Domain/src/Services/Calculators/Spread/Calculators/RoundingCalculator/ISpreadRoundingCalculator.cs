/*
 * Defines rounding over two kinds of item context, a spread item context and a matrix item sell
 * rate context. Each is paired with the shared spread context, and both methods return void.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator
{
    public interface ISpreadRoundingCalculator
    {
        void CalculateRoundedItemSpreadResults(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
        void CalculateRoundedMatrixItemSellRate(IMatrixItemSellRateCalculatorItemContext itemContext, ISpreadCalculatorContext context);
    }
}
