/*
 * Gives the help entry for the overhead spread column in the spread results grid. Each property
 * returns a constant or a value recomputed from constants on every read, so the class keeps no
 * state. Any instance behaves the same, and its members can be read in any order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsOverheadSpreadSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.OverheadSpread;

        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsOverheadSpread;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;

        /// <summary>
        /// Combines the target and element type descriptions as "{0} {1}:", so descriptions "A" and
        /// "B" make "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twenty targets, covering the other spread results columns and the window but not
        /// SpreadResultsOverheadSpread. The list is rebuilt on each read, so a caller may edit it
        /// safely.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>() { SavvyHelpTarget.SpreadResultsLineNumber, SavvyHelpTarget.SpreadResultsItemNumber, SavvyHelpTarget.SpreadResultsDescription, SavvyHelpTarget.SpreadResultsFormula, SavvyHelpTarget.SpreadResultsQuantity, SavvyHelpTarget.SpreadResultsUnit, SavvyHelpTarget.SpreadResultsEstimatedRate, SavvyHelpTarget.SpreadResultsEstimatedTotal, SavvyHelpTarget.SpreadResultsHiddenItemSpread, SavvyHelpTarget.SpreadResultsRiskAndOpportunitiesSpread, SavvyHelpTarget.SpreadResultsPreMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsMarginSpread, SavvyHelpTarget.SpreadResultsPostMarginAdjustmentSpread, SavvyHelpTarget.SpreadResultsSellRate, SavvyHelpTarget.SpreadResultsSellRateIncludingTax, SavvyHelpTarget.SpreadResultsSellTotal, SavvyHelpTarget.SpreadResultsSellTotalIncludingTax, SavvyHelpTarget.SpreadResultsTaxAmount, SavvyHelpTarget.SpreadResultsEffectiveMarkup, SavvyHelpTarget.SpreadResultsWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// The same page as the other four spread results items, so their help all opens one page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
