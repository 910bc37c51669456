/*
 * Post-calculation step that computes project totals and then CV percentages. It runs two
 * calculators in sequence on the same context.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationProjectTotalsStep : PostCalculationSpreadCalculatorStep
    {
        private readonly ISpreadTotalsCalculator _spreadTotalsCalculator;
        private readonly ICvPercentageCalculator _cvPercentageCalculator;

        public SpreadCalculatorPostCalculationProjectTotalsStep(
            ISpreadTotalsCalculator spreadTotalsCalculator,
            ICvPercentageCalculator cvPercentageCalculator)
        {
            _spreadTotalsCalculator = spreadTotalsCalculator;
            _cvPercentageCalculator = cvPercentageCalculator;
        }

        public override void ExecuteStep(ISpreadCalculatorContext context)
        {
            // The order is fixed: the totals calculator always runs before the CV percentage
            // calculator, and an exception from the first stops the second.
            _spreadTotalsCalculator.Calculate(context);
            _cvPercentageCalculator.Calculate(context);
        }

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationTotals;
    }
}
