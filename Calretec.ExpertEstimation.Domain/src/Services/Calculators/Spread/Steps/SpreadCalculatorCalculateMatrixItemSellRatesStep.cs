/*
 * Calculation-stage step that passes the whole spread context to the matrix sell rate calculator,
 * which does all of the work.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorCalculateMatrixItemSellRatesStep : CalculateSpreadCalculatorStep
    {
        private readonly IMatrixSellRateCalculator _matrixSellRateCalculator;

        public SpreadCalculatorCalculateMatrixItemSellRatesStep(IMatrixSellRateCalculator matrixSellRateCalculator)
        {
            _matrixSellRateCalculator = matrixSellRateCalculator;
        }

        public override void ExecuteStep(ISpreadCalculatorContext context) => _matrixSellRateCalculator.Calculate(context);

        /// <summary>
        /// Identifies this step; the base Execute stores it in context.CurrentStep before
        /// ExecuteStep runs.
        /// </summary>
        public override SpreadCalculatorStep Step => SpreadCalculatorStep.CalculateMatrixItemSellRates;
    }
}
