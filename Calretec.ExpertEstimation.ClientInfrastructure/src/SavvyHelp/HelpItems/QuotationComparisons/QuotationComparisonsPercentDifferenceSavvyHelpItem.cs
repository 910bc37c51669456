/*
 * Describes the help entry for the percent difference column of the quotation comparisons grid.
 * Its content, target, element type and area are fixed. On each read it builds a title from the
 * target and element type, and a list of related targets that does not include this item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons
{
    public class QuotationComparisonsPercentDifferenceSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonsSavvyDescriptions.PercentDifference;
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsPercentDifference;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;
        /// <summary>
        /// Joins the target description, a space, the element type description and a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds nine sibling targets and the window, with PercentDifference itself left out. The
        /// list is rebuilt on every read, so changing it alters no other result.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.QuotationComparisonsLock,
                SavvyHelpTarget.QuotationComparisonsName,
                SavvyHelpTarget.QuotationComparisonsDescription,
                SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                SavvyHelpTarget.QuotationComparisonsResourceCount,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                SavvyHelpTarget.QuotationComparisonsQuotationStatus,
                SavvyHelpTarget.QuotationComparisonsWindow
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// Every quotation comparisons item in this group shares this page.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons.htm";
    }
}
