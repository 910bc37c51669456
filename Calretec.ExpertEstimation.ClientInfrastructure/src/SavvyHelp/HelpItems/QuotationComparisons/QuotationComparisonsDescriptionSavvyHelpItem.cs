/*
 * Describes the help entry for the description column of the quotation comparisons grid: its text,
 * its target and area, a title built from the target and element type, the related targets and the
 * help page. Each property is recomputed on every read, so no state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons
{
    public class QuotationComparisonsDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonsSavvyDescriptions.Description;
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsDescription;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;
        /// <summary>
        /// Formed from the target's description, a space, the element type's description and a
        /// trailing colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// A new list is built on every read, so a caller that changes it affects no other caller.
        /// It names the sibling targets and the window, leaves out this item's own target, and
        /// keeps this order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.QuotationComparisonsLock,
                SavvyHelpTarget.QuotationComparisonsName,
                SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                SavvyHelpTarget.QuotationComparisonsResourceCount,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
                SavvyHelpTarget.QuotationComparisonsPercentDifference,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                SavvyHelpTarget.QuotationComparisonsQuotationStatus,
                SavvyHelpTarget.QuotationComparisonsWindow
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Quotation_Comparisons.htm";
    }
}
