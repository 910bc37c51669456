/*
 * Supplies the help entry for the unit column of the spread results grid. It draws its body from
 * SpreadResultsSavvyDescriptions.Unit and reports a fixed target, the GridColumn element type and
 * the SpreadResults area through read-only getters that are recomputed on every access.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsUnitSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => SpreadResultsSavvyDescriptions.Unit;
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsUnit;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Descriptions D and E for the target and the element type produce "D E:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Twenty related targets, the same columns the tax-amount item links to except that Unit
        /// is dropped here and TaxAmount is included, with the window last. Each enum value is
        /// wrapped in a new RelatedSavvyHelpTarget on every read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.SpreadResultsLineNumber,
            SavvyHelpTarget.SpreadResultsItemNumber,
            SavvyHelpTarget.SpreadResultsDescription,
            SavvyHelpTarget.SpreadResultsFormula,
            SavvyHelpTarget.SpreadResultsQuantity,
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
            SavvyHelpTarget.SpreadResultsTaxAmount,
            SavvyHelpTarget.SpreadResultsEffectiveMarkup,
            SavvyHelpTarget.SpreadResultsWindow,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// This is the same help page as the other spread-results column items shown here, so all
        /// of them open one shared page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
