/*
 * Post-calculation step that passes the context to the summation formula value generator, which
 * calculates summation totals.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SummationFormula;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationSummationStep : PostCalculationSpreadCalculatorStep
    {
        private readonly ISpreadCalculatorSummationFormulaValueGenerator _spreadCalculatorSummationFormulaValueGenerator;

        public SpreadCalculatorPostCalculationSummationStep(
            ISpreadCalculatorSummationFormulaValueGenerator spreadCalculatorSummationFormulaValueGenerator)
        {
            _spreadCalculatorSummationFormulaValueGenerator = spreadCalculatorSummationFormulaValueGenerator;
        }

        /// <summary>
        /// The generator reads and writes through the context; this class keeps nothing between
        /// runs.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) =>
            _spreadCalculatorSummationFormulaValueGenerator.CalculateSummationTotals(context);

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationSummations;
    }
}
