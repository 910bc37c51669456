/*
 * Describes the help entry for the lock column of the quotation comparisons grid. It supplies the
 * text, the target, the area and the element type, and builds a title and a list of related
 * targets from them. Every member is an expression body with no backing state.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons
{
    public class QuotationComparisonsLockSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonsSavvyDescriptions.Lock;
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsLock;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;
        /// <summary>
        /// Re-evaluated on each read: the target description and the element type description,
        /// joined by a space and ending in a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists every other quotation comparisons target and the window, but not the lock target
        /// itself. A fresh copy is returned on every access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
            {
                SavvyHelpTarget.QuotationComparisonsName,
                SavvyHelpTarget.QuotationComparisonsDescription,
                SavvyHelpTarget.QuotationComparisonsResourceCount,
                SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
                SavvyHelpTarget.QuotationComparisonsPercentDifference,
                SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                SavvyHelpTarget.QuotationComparisonsQuotationStatus,
                SavvyHelpTarget.QuotationComparisonsWindow
            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        /// <summary>
        /// This is the same page that the other quotation comparisons items open.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons.htm";
    }
}
