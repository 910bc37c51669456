/*
 * Describes one help entry for a grid column in the spread results area. It supplies the entry's
 * text, a title, the help page to open and a list of related entries to link to. Every member is
 * an expression-bodied property, so each value is rebuilt on every read and nothing is stored. The
 * class has no fields and no constructor arguments, so callers can read members in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults
{
    public class SpreadResultsDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Reads the Description member of SpreadResultsSavvyDescriptions on every access, so the
        /// entry shows whatever that member holds when it is read.
        /// </summary>
        public string Content => SpreadResultsSavvyDescriptions.Description;
        /// <summary>
        /// Used in three places: it identifies the column, it is the first half of Title, and it is
        /// the one target left out of RelatedHelpTargets.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.SpreadResultsDescription;
        /// <summary>
        /// GridColumn provides the second half of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.SpreadResults;
        /// <summary>
        /// Fills "{0} {1}:" with the description of Target and then the description of ElementType,
        /// so the title ends in a colon. Changing either enum value changes the title.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Builds a new list on every read. Twenty targets are wrapped one for one in
        /// RelatedSavvyHelpTarget, keeping the listed order. SpreadResultsDescription is omitted so
        /// the entry never links to itself, and a caller who edits the result changes only its own
        /// copy.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
                                                                  {
                                                                      SavvyHelpTarget.SpreadResultsLineNumber,
                                                                      SavvyHelpTarget.SpreadResultsItemNumber,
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
                                                                      SavvyHelpTarget.SpreadResultsEffectiveMarkup,
                                                                      SavvyHelpTarget.SpreadResultsWindow,
                                                                  }
                                                                  .Select(t => new RelatedSavvyHelpTarget(t))
                                                                  .ToList();
        /// <summary>
        /// The same page as the EffectiveMarkup, EstimatedRate, EstimatedTotal and Formula items,
        /// so these items all open one shared page rather than a page per column.
        /// </summary>
        public string HelpFilePage => "Spread_Results_Window.htm";
    }
}
