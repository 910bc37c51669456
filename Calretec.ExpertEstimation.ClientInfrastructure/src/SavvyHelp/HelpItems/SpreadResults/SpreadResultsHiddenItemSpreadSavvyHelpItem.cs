/*
 * Supplies the help entry for the hidden item spread column of the spread results grid as a fixed
 * set of read-only values. Every member is expression-bodied, so each read recomputes its value;
 * no state is kept, and no call order is needed.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsHiddenItemSpreadSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.HiddenSpread;

        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsHiddenItemSpread;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;

        /// <summary>
        /// Recomputed on each read from the two enum descriptions; a target description "A" and an
        /// element description "B" give "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read builds a new list of 20 targets: the other spread results columns plus the
        /// window, without this item's own target. Callers can therefore change the list without
        /// affecting later reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>() { SavvyHelpTarget.SpreadResultsLineNumber, SavvyHelpTarget.SpreadResultsItemNumber, SavvyHelpTarget.SpreadResultsDescription, SavvyHelpTarget.SpreadResultsFormula, SavvyHelpTarget.SpreadResultsQuantity, SavvyHelpTarget.SpreadResultsUnit, SavvyHelpTarget.SpreadResultsEstimatedRate, SavvyHelpTarget.SpreadResultsEstimatedTotal, SavvyHelpTarget.SpreadResultsOverheadSpread, SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread, SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsMarginSpread, SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsSellRate, SavvyHelpTarget.SpreadResultsSellRateIncludingTax, SavvyHelpTarget.SpreadResultsSellTotal, SavvyHelpTarget.SpreadResultsSellTotalIncludingTax, SavvyHelpTarget.SpreadResultsTaxAmount, SavvyHelpTarget.SpreadResultsEffectiveMarkup, SavvyHelpTarget.SpreadResultsWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
