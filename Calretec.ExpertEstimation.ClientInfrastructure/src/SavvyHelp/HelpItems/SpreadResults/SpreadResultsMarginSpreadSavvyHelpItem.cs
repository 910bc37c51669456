/*
 * Provides the help entry for the margin spread column in the spread results grid. The fixed
 * values name the description text, target, column type, area and page. The title and the related
 * targets are derived from these fixed values each time they are accessed, so the class holds no
 * state.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsMarginSpreadSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.MarginSpread;

        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsMarginSpread;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;

        /// <summary>
        /// Rebuilt per access as the target's description, a space, the element type's description
        /// and a colon, e.g. "A" and "B" become "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// A new 20-entry list on each access, projected into RelatedSavvyHelpTarget objects. It
        /// omits SpreadResultsMarginSpread, so the item never lists itself as related.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>() { SavvyHelpTarget.SpreadResultsLineNumber, SavvyHelpTarget.SpreadResultsItemNumber, SavvyHelpTarget.SpreadResultsDescription, SavvyHelpTarget.SpreadResultsFormula, SavvyHelpTarget.SpreadResultsQuantity, SavvyHelpTarget.SpreadResultsUnit, SavvyHelpTarget.SpreadResultsEstimatedRate, SavvyHelpTarget.SpreadResultsEstimatedTotal, SavvyHelpTarget.SpreadResultsHiddenItemSpread, SavvyHelpTarget.SpreadResultsOverheadSpread, SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread, SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsSellRate, SavvyHelpTarget.SpreadResultsSellRateIncludingTax, SavvyHelpTarget.SpreadResultsSellTotal, SavvyHelpTarget.SpreadResultsSellTotalIncludingTax, SavvyHelpTarget.SpreadResultsTaxAmount, SavvyHelpTarget.SpreadResultsEffectiveMarkup, SavvyHelpTarget.SpreadResultsWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
