/*
 * Post-calculation step that passes the context to the heading value generator, which computes
 * heading totals.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.HeadingValue;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationHeadingValueStep : PostCalculationSpreadCalculatorStep
    {
        private readonly ISpreadCalculatorHeadingValueGenerator _spreadCalculatorHeadingValueGenerator;

        public SpreadCalculatorPostCalculationHeadingValueStep(ISpreadCalculatorHeadingValueGenerator spreadCalculatorHeadingValueGenerator)
        {
            _spreadCalculatorHeadingValueGenerator = spreadCalculatorHeadingValueGenerator;
        }

        /// <summary>
        /// The step itself holds no state, so any result lives in whatever the generator writes
        /// through the context.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) => _spreadCalculatorHeadingValueGenerator.CalculateHeadingTotals(context);

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationHeadings;
    }
}
