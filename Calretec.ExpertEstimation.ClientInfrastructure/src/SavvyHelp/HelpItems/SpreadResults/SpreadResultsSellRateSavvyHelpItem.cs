/*
 * Supplies the help entry for the sell-rate column of the spread results grid. It reports a fixed
 * target, area and element type, takes its body text from SpreadResultsSavvyDescriptions.SellRate,
 * builds a heading from enum descriptions and lists related targets for cross-linking. Every
 * member is an expression-bodied getter, so nothing is cached and each read recomputes its value.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsSellRateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.SellRate;
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsSellRate;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Puts the target's description and the element type's description into the two
        /// placeholders and ends with a colon, so descriptions D and E give "D E:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twenty related targets in a fixed order, ending with the window target and leaving out
        /// SpreadResultsSellRate itself. A fresh list is built on every read, so a caller may
        /// change it without affecting later reads.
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
            SavvyHelpTarget.SpreadResultsSellRateIncludingTax,
            SavvyHelpTarget.SpreadResultsSellTotal,
            SavvyHelpTarget.SpreadResultsSellTotalIncludingTax,
            SavvyHelpTarget.SpreadResultsTaxAmount,
            SavvyHelpTarget.SpreadResultsEffectiveMarkup,
            SavvyHelpTarget.SpreadResultsWindow,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
