/*
 * Supplies the help entry for the sell-total-including-tax column of the spread results grid. It
 * pairs SpreadResultsSavvyDescriptions.SellTotalIncludingTax with a fixed target, the GridColumn
 * element type and the SpreadResults area. Each property is a getter with no backing field, so
 * every read rebuilds its value.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsSellTotalIncludingTaxSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.SellTotalIncludingTax;
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsSellTotalIncludingTax;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Uses the same heading scheme as the other spread-results column items shown here: the
        /// target description, a space, the element-type description, then a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twenty links, ending with the window, that cover the sibling columns but not
        /// SpreadResultsSellTotalIncludingTax itself. Select and ToList keep this order when they
        /// wrap each enum value in a RelatedSavvyHelpTarget.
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
            SavvyHelpTarget.SpreadResultsTaxAmount,
            SavvyHelpTarget.SpreadResultsEffectiveMarkup,
            SavvyHelpTarget.SpreadResultsWindow,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// All five spread-results column items shown here open this same help page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
