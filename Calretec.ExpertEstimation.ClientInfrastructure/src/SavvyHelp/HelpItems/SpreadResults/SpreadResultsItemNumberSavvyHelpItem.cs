/*
 * Describes the item number column of the spread results grid for the help system. Its content
 * text, grid column type, area and help page come from constants. The title and the related-target
 * list are rebuilt whenever they are read, so the class holds no state.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsItemNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.ItemNumber;

        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsItemNumber;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;

        /// <summary>
        /// The format string puts the target's description and then the element type's description,
        /// separated by a space and ending in a colon, so "A" and "B" yield "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The list has 20 entries and leaves out SpreadResultsItemNumber itself. Each target is
        /// wrapped in a new RelatedSavvyHelpTarget, and every read returns a separate list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>() { SavvyHelpTarget.SpreadResultsLineNumber, SavvyHelpTarget.SpreadResultsDescription, SavvyHelpTarget.SpreadResultsFormula, SavvyHelpTarget.SpreadResultsQuantity, SavvyHelpTarget.SpreadResultsUnit, SavvyHelpTarget.SpreadResultsEstimatedRate, SavvyHelpTarget.SpreadResultsEstimatedTotal, SavvyHelpTarget.SpreadResultsHiddenItemSpread, SavvyHelpTarget.SpreadResultsOverheadSpread, SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread, SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsMarginSpread, SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsSellRate, SavvyHelpTarget.SpreadResultsSellRateIncludingTax, SavvyHelpTarget.SpreadResultsSellTotal, SavvyHelpTarget.SpreadResultsSellTotalIncludingTax, SavvyHelpTarget.SpreadResultsTaxAmount, SavvyHelpTarget.SpreadResultsEffectiveMarkup, SavvyHelpTarget.SpreadResultsWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
