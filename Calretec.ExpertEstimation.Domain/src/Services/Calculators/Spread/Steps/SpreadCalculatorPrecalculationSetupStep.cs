/*
 * Pre-calculation step that prepares the context before any spreading. It resolves extra-margin
 * and override-margin values per item ID and stores them on the context. It builds one spread
 * group item per spread group, holding a direct cost calculation context for each valid assigned
 * item that has a direct cost result. Spread pool generation runs last, after the margins and
 * spread group items are on the context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpecificMargin;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPrecalculationSetupStep : PreCalculationSpreadCalculatorStep
    {
        private readonly ISpreadSpecificMarginCalculator _spreadSpecificMarginCalculator;
        private readonly ISpreadPoolsCalculator _spreadPoolsCalculator;
        private readonly ISpreadItemSelectionHelpers _spreadItemSelectionHelpers;
        public SpreadCalculatorPrecalculationSetupStep(
            ISpreadSpecificMarginCalculator spreadSpecificMarginCalculator,
            ISpreadPoolsCalculator spreadPoolsCalculator,
            ISpreadItemSelectionHelpers spreadItemSelectionHelpers)
        {
            _spreadSpecificMarginCalculator = spreadSpecificMarginCalculator;
            _spreadPoolsCalculator = spreadPoolsCalculator;
            _spreadItemSelectionHelpers = spreadItemSelectionHelpers;
        }

        public override void ExecuteStep(ISpreadCalculatorContext context)
        {
            // Both margin maps are assigned, not merged, so any earlier values on the context are
            // replaced.
            context.ExtraMarginByItemId = _spreadSpecificMarginCalculator.ResolveValidItemsWithExtraMarginAppliedToItem(context);
            context.OverrideMarginByItemId = _spreadSpecificMarginCalculator.ResolveValidItemsWithOverrideMarginAppliedToItem(context);
            // AddRange appends one item per spread group, in SpreadGroups order; running this step
            // twice on one context adds a second set.
            context.SpreadGroupItems.AddRange(context.SpreadGroups.Select(sg =>
            {
                // Valid IDs for this group come from the helper.
                var validAllocatedIds = _spreadItemSelectionHelpers.GetValidItemIdsAssignedToASpreadGroups(context, sg);
                return new SpreadGroupCostScheduleSpreadItem(
                    sg.Name,
                    context.DirectCostScheduleItemsById
                        .Where(dc => validAllocatedIds.Contains(dc.Key))
                        .Select(dc => (IDirectCostSpreadItemCalculatorContext)new DirectCostSpreadItemCalculationContext(dc.Value)).ToArray());
            }));

            // Runs after the setup above, so pool generation sees the resolved margins and the
            // populated spread group items.
            _spreadPoolsCalculator.GenerateSpreadPools(context);
        }

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PrecalculationSetup;
    }
}
