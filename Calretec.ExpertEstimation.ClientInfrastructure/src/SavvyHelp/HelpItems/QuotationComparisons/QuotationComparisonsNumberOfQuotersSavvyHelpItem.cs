/*
 * Describes the help entry for the number-of-quoters column of the quotation comparisons grid. It
 * supplies the text, the target and the area, a title made from the target and element type,
 * related help and the help page. Its related list is the one item here that also includes the
 * drag and drop target.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons
{
    public class QuotationComparisonsNumberOfQuotersSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text key is NumberOfQuoter, while the target is NumberOfQuoters.
        /// </summary>
        public string Content => QuotationComparisonsSavvyDescriptions.NumberOfQuoter;
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsNumberOfQuoters;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;
        /// <summary>
        /// Recomputed on each read from the target and element type descriptions, with a colon at
        /// the end.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds ten sibling entries and DragAndDrop, with this item's own target left out. Each
        /// access returns a freshly built list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.QuotationComparisonsLock,
                SavvyHelpTarget.QuotationComparisonsName,
                SavvyHelpTarget.QuotationComparisonsDescription,
                SavvyHelpTarget.QuotationComparisonsResourceCount,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
                SavvyHelpTarget.QuotationComparisonsPercentDifference,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                SavvyHelpTarget.QuotationComparisonsQuotationStatus,
                SavvyHelpTarget.DragAndDrop,
                SavvyHelpTarget.QuotationComparisonsWindow
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Quotation_Comparisons.htm";
    }
}
