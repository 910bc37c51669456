/*
 * Describes the help entry for the effective markup grid column of the spread results area. It
 * combines shared enum values and text with a title built from those enums, and it links to
 * related entries. Every property is expression-bodied, so no state is kept and each read
 * recomputes its value. Related targets cover the other column entries of the same area plus the
 * window entry, with this entry's own target left out.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsEffectiveMarkupSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Takes the text from the EffectiveMarkup member of SpreadResultsSavvyDescriptions at each
        /// read.
        /// </summary>
        public string Content => SpreadResultsSavvyDescriptions.EffectiveMarkup;
        /// <summary>
        /// Drives Title and is the one value missing from RelatedHelpTargets, so changing it
        /// without editing that list could create a self-link or drop a sibling.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsEffectiveMarkup;
        /// <summary>
        /// Supplies the element-type half of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Produces the description of Target, a space, the description of ElementType and a final
        /// colon, following the "{0} {1}:" pattern.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Creates a new list of twenty wrappers each time it is read, one RelatedSavvyHelpTarget
        /// per enum value and in the listed order. Here TaxAmount runs straight into Window because
        /// SpreadResultsEffectiveMarkup, which sits between them in the sibling lists, is this
        /// item's own target.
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
                                                                      SavvyHelpTarget.SpreadResultsTaxAmount,
                                                                      SavvyHelpTarget.SpreadResultsWindow,
                                                                  }
                                                                  .Select(t => new RelatedSavvyHelpTarget(t))
                                                                  .ToList();
        /// <summary>
        /// Shared page name with the other spread results column items shown here, so the help link
        /// does not differ per column.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
