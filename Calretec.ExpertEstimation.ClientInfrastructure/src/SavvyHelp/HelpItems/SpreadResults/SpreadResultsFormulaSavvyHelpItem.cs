/*
 * Describes the help entry for the formula grid column in the spread results area. Each
 * expression-bodied property returns a value built at the moment of reading, including the entry
 * text, a composed title, the related entries and the help page. The class holds no fields. The
 * related entries are all other column targets of the area plus the window target, with the
 * formula target itself omitted.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsFormulaSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Takes the Formula member of SpreadResultsSavvyDescriptions on each read.
        /// </summary>
        public string Content => SpreadResultsSavvyDescriptions.Formula;
        /// <summary>
        /// Serves as this entry's identity and as the first part of Title. It is also the only
        /// target omitted from RelatedHelpTargets.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsFormula;
        /// <summary>
        /// Gives the second part of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Uses "{0} {1}:" so the target description comes first, then the element-type
        /// description, then a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Returns a new list on each read, with the twenty targets wrapped one for one in
        /// RelatedSavvyHelpTarget in the order written. Description is followed directly by
        /// Quantity because SpreadResultsFormula, which sits between them in the sibling lists, is
        /// this entry's own target and is not listed, so the item does not link to itself.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
                                                                  {
                                                                      SavvyHelpTarget.SpreadResultsLineNumber,
                                                                      SavvyHelpTarget.SpreadResultsItemNumber,
                                                                      SavvyHelpTarget.SpreadResultsDescription,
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
                                                                      SavvyHelpTarget.SpreadResultsEffectiveMarkup,
                                                                      SavvyHelpTarget.SpreadResultsWindow,
                                                                  }
                                                                  .Select(t => new RelatedSavvyHelpTarget(t))
                                                                  .ToList();
        /// <summary>
        /// Shared with the other spread results column items shown here, so every one of them opens
        /// the same help page.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
