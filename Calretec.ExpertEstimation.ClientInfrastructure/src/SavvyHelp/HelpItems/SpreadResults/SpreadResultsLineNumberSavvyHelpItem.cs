/*
 * Holds the help entry for the line number column of the spread results grid. The content, target,
 * element type, area and page are constants. The title and related targets are rebuilt from them
 * on every read, so instances carry no state and need no setup.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsLineNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.LineNumber;

        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsLineNumber;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;

        /// <summary>
        /// Joins the two enum descriptions with a space and adds a trailing colon; with
        /// descriptions "A" and "B" the title reads "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The 20 related targets are every other spread results column plus the window, omitting
        /// SpreadResultsLineNumber. Because a new list is made per read, changes by one caller are
        /// not seen by the next.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>() { SavvyHelpTarget.SpreadResultsItemNumber, SavvyHelpTarget.SpreadResultsDescription, SavvyHelpTarget.SpreadResultsFormula, SavvyHelpTarget.SpreadResultsQuantity, SavvyHelpTarget.SpreadResultsUnit, SavvyHelpTarget.SpreadResultsEstimatedRate, SavvyHelpTarget.SpreadResultsEstimatedTotal, SavvyHelpTarget.SpreadResultsHiddenItemSpread, SavvyHelpTarget.SpreadResultsOverheadSpread, SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread, SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsMarginSpread, SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsSellRate, SavvyHelpTarget.SpreadResultsSellRateIncludingTax, SavvyHelpTarget.SpreadResultsSellTotal, SavvyHelpTarget.SpreadResultsSellTotalIncludingTax, SavvyHelpTarget.SpreadResultsTaxAmount, SavvyHelpTarget.SpreadResultsEffectiveMarkup, SavvyHelpTarget.SpreadResultsWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
