/*
 * Pre-calculation step that checks the inputs before spreading. Nine message generators run in a
 * fixed order, each able to add project messages. None of them stops the step, because the base
 * Execute reads the messages only after this method returns and turns any error into Failure. Two
 * conditions are handled more strictly and throw: a valid spread item or spread-group item ID with
 * no direct cost result, and a sell-rate mode of ExclusivelySellRatesOnResources. Because an
 * exception leaves Execute before the outcome check, the base class returns no result for those
 * two cases.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPrecalculationValidationStep : PreCalculationSpreadCalculatorStep
    {
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;
        private readonly ISpreadItemSelectionHelpers _spreadItemSelectionHelpers;

        public SpreadCalculatorPrecalculationValidationStep(
            ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator,
            ISpreadItemSelectionHelpers spreadItemSelectionHelpers)
        {
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
            _spreadItemSelectionHelpers = spreadItemSelectionHelpers;
        }

        public override void ExecuteStep(ISpreadCalculatorContext context)
        {
            // Every generator runs even when an earlier one reports errors, so a single pass
            // collects all messages.
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForResourcesWithSellRatesSmallerThanResourceRate(context);
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForHiddenScheduleItemsInASpreadGroup(context);
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForSpreadAllocationsOnItemValueWithZeroPercentAllocated(context);
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForNonRootItemsWithSpreadAllocations(context);
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForInvalidItemsThatAreBeingAllocatedTo(context);
            _spreadCalculatorProjectMessageCreator.GenerateSpreadMessagesForInvalidSpecificMarginForItemInSpreadGroup(context);
            _spreadCalculatorProjectMessageCreator.GenerateMessagesForInvalidItemsInSpreadGroups(context);
            _spreadCalculatorProjectMessageCreator.GenerateMessagesForNominatedItemsWithNoSelectedPools(context);
            _spreadCalculatorProjectMessageCreator.GenerateMessagesForLockedSellRateItemsWithNoSelectedPools(context);

            // Joins both ID sets and stops at the first one missing from the dictionary. For
            // example, valid IDs {1, 2}, group IDs {3} and results for {1, 2} throw because of 3.
            if (_spreadItemSelectionHelpers.GetValidSpreadItemIds(context)
                    .Concat(_spreadItemSelectionHelpers.GetValidItemIdsAssignedToSpreadGroups(context))
                    .Any(i => !context.DirectCostScheduleItemsById.ContainsKey(i)))
                throw new ExpertEstimationException("Some items are missing Direct Cost Calculation Results. Calculation cannot proceed.");

            // Checked after the ID check and after all messages are generated; this throws
            // whatever messages were added.
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.ExclusivelySellRatesOnResources)
                throw new ExpertEstimationException("Can't calculate spread with Exclusively use Sell Rates on Resources.");
        }

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PrecalculationValidation;
    }
}
