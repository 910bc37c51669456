/*
 * Supplies the help entry for the sell-total column of the spread results grid. Its body text
 * comes from SpreadResultsSavvyDescriptions.SellTotal, and it uses the same GridColumn type,
 * SpreadResults area and help page as its sibling items.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsSellTotalSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.SellTotal;
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsSellTotal;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// For target description D and element-type description E this yields "D E:", and the
        /// value is recomputed on each read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seventeen related targets, fewer than the twenty listed by the sell-rate, tax-amount,
        /// unit and sell-total-including-tax items. Besides SpreadResultsSellTotal itself,
        /// SellRateIncludingTax, SellTotalIncludingTax and TaxAmount are absent, so those columns
        /// get no link from this entry. A new list is built each time the property is read.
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
            SavvyHelpTarget.SpreadResultsEffectiveMarkup,
            SavvyHelpTarget.SpreadResultsWindow,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
