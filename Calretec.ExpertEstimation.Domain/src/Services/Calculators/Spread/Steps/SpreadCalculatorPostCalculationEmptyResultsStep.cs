/*
 * Post-calculation step that hands the context to the invalid-item result generator to create
 * empty spread results for non-contributing items. It does no work of its own beyond that call.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.InvalidItems;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationEmptyResultsStep : PostCalculationSpreadCalculatorStep
    {
        private readonly IInvalidItemSpreadResultGenerator _nonContributingItemSpreadResultGenerator;

        public SpreadCalculatorPostCalculationEmptyResultsStep(IInvalidItemSpreadResultGenerator nonContributingItemSpreadResultGenerator)
        {
            _nonContributingItemSpreadResultGenerator = nonContributingItemSpreadResultGenerator;
        }

        /// <summary>
        /// Any messages the generator adds are read by the base Execute afterwards to choose this
        /// step's outcome.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) =>
            _nonContributingItemSpreadResultGenerator.GenerateEmptySpreadResultsForNonContributingItems(context);

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationEmptyResults;
    }
}
