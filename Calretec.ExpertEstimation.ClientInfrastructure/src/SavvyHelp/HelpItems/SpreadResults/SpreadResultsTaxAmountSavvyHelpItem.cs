/*
 * Supplies the help entry for the tax-amount column of the spread results grid. It combines
 * SpreadResultsSavvyDescriptions.TaxAmount with a fixed target, the GridColumn element type and
 * the SpreadResults area. Nothing is stored, because each property is an expression-bodied getter
 * evaluated on every read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsTaxAmountSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.TaxAmount;
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsTaxAmount;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// The heading is the target description and the element-type description joined by a space
        /// and closed with a colon, so changing either enum's description changes the heading.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twenty entries in a fixed order, with SpreadResultsTaxAmount left out and the window
        /// last. Because the list is rebuilt on each read, a change a caller makes to one copy
        /// never reaches another.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.SpreadResultsLineNumber,
            SavvyHelpTarget.SpreadResultsItemNumber,
            SavvyHelpTarget.SpreadResultsDescription,
            SavvyHelpTarget.SpreadResultsFormula,
            SavvyHelpTarget.SpreadResultsQuantity,
            SavvyHelpTarget.SpreadResultsUnit,
            SavvyHelpTarget.SpreadResultsEstimatedRate,
            SavvyHelpTarget.SpreadResultsEstimatedTotal,
            SavvyHelpTarget.SpreadResultsHiddenItemSpread,
            SavvyHelpTarget.SpreadResultsOverheadSpread,
            SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread,
            SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread,
            SavvyHelpTarget.SpreadResultsMarginSpread,
            SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread,
            SavvyHelpTarget.SpreadResultsSellRate,
            SavvyHelpTarget.SpreadResultsSellRateIncludingTax,
            SavvyHelpTarget.SpreadResultsSellTotal,
            SavvyHelpTarget.SpreadResultsSellTotalIncludingTax,
            SavvyHelpTarget.SpreadResultsEffectiveMarkup,
            SavvyHelpTarget.SpreadResultsWindow,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// This page is shared by the spread-results column items shown here.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
