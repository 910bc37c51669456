/*
 * Post-calculation step that passes the context to the tax generator, which calculates tax for
 * items.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationTaxStep : PostCalculationSpreadCalculatorStep
    {
        private readonly ISpreadCalculatorTaxGenerator _spreadCalculatorTaxGenerator;

        public SpreadCalculatorPostCalculationTaxStep(
            ISpreadCalculatorTaxGenerator spreadCalculatorTaxGenerator)
        {
            _spreadCalculatorTaxGenerator = spreadCalculatorTaxGenerator;
        }

        /// <summary>
        /// Messages added during the call feed the outcome check in the base Execute.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) => _spreadCalculatorTaxGenerator.CalculateTaxForItems(context);

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationTax;
    }
}
