/*
 * Describes the help entry for the name column of the quotation comparisons grid. Content, target,
 * element type and area are fixed values, and the title and related list are built from them.
 * Nothing is cached, so each read gives a new title string and a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons
{
    public class QuotationComparisonsNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonsSavvyDescriptions.Name;
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsName;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;
        /// <summary>
        /// Joins the two enum descriptions with a space and adds a colon, so its wording follows
        /// those descriptions.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Leaves out the name target so the entry does not point to itself. Each read builds a new
        /// list and keeps the order shown.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.QuotationComparisonsLock,
                SavvyHelpTarget.QuotationComparisonsDescription,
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
