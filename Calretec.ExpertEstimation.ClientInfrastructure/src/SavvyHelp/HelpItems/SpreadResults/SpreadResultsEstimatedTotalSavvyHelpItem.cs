/*
 * Describes the help entry for the estimated total grid column of the spread results area.
 * Content, title, related links and help page all come from expression-bodied properties that
 * recompute on each read, so the class holds no state. The title joins the descriptions of the
 * target and the element type. The related links list the area's other column targets and its
 * window target, leaving this target out.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsEstimatedTotalSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Reads SpreadResultsSavvyDescriptions.EstimatedTotal afresh on each access.
        /// </summary>
        public string Content => SpreadResultsSavvyDescriptions.EstimatedTotal;
        /// <summary>
        /// This value identifies the entry, starts the Title, and is the single target absent from
        /// RelatedHelpTargets.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsEstimatedTotal;
        /// <summary>
        /// Supplies the text after the target in Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Formats "{0} {1}:" with the target description then the element-type description, giving
        /// a title that ends in a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Recreated on every read: the twenty listed targets map one for one to
        /// RelatedSavvyHelpTarget objects in the same order. EstimatedRate is followed directly by
        /// HiddenItemSpread because SpreadResultsEstimatedTotal, the value between them in the
        /// sibling lists, is this entry's own target and is skipped to avoid a self-link.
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
        /// Same page as the other spread results column items shown here, so the link leads to one
        /// shared page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
