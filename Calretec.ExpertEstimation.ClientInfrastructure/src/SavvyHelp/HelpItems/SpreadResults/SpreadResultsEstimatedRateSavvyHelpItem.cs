/*
 * Describes the help entry for the estimated rate grid column in the spread results area. Its
 * properties hand back the entry text, a title composed from the target and element-type
 * descriptions, the related entries to offer as links, and the help page name. Nothing is cached
 * because each property is expression-bodied. The related list is every other column entry of the
 * area plus the window entry, excluding this one.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsEstimatedRateSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Looks up the EstimatedRate member of SpreadResultsSavvyDescriptions each time the
        /// content is requested.
        /// </summary>
        public string Content => SpreadResultsSavvyDescriptions.EstimatedRate;
        /// <summary>
        /// Its value names this entry, forms the first part of Title, and is the target omitted
        /// from RelatedHelpTargets.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsEstimatedRate;
        /// <summary>
        /// GridColumn here becomes the second word group of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// The pattern "{0} {1}:" places the target description first and the element-type
        /// description second, ending with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read yields a new list: twenty targets are projected one for one into
        /// RelatedSavvyHelpTarget with order preserved. Unit is followed directly by EstimatedTotal
        /// because SpreadResultsEstimatedRate, which fills that slot elsewhere, is this entry's own
        /// target. Changes a caller makes to the list do not carry over to the next read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
                                                                  {
                                                                      SavvyHelpTarget.SpreadResultsLineNumber,
                                                                      SavvyHelpTarget.SpreadResultsItemNumber,
                                                                      SavvyHelpTarget.SpreadResultsDescription,
                                                                      SavvyHelpTarget.SpreadResultsFormula,
                                                                      SavvyHelpTarget.SpreadResultsQuantity,
                                                                      SavvyHelpTarget.SpreadResultsUnit,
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
                                                                  }
                                                                  .Select(t => new RelatedSavvyHelpTarget(t))
                                                                  .ToList();
        /// <summary>
        /// Points at the same page as the other spread results items shown here, so all of them
        /// open a single shared help page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
