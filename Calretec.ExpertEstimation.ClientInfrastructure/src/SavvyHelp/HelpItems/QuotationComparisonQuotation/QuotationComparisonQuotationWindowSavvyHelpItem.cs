/*
 * Supplies help for the quotation window of a quotation comparison as a stateless ISavvyHelpItem.
 * It takes its text from QuotationComparisonQuotationSavvyDescriptions, uses the Window element
 * type and the QuotationComparisonQuotation area, and shares its help page with the quote details
 * column items. Title joins the target and element type descriptions, and the related list is
 * rebuilt on every read.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation
{
    using Binding;
    using Enums.SavvyHelp;
    using Extensions;
    using System.Collections.Generic;
    using System.Linq;

    public class QuotationComparisonQuotationWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => QuotationComparisonQuotationSavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationWindow;

        /// <summary>
        /// Window, not GridColumn, so the second part of the title differs from the column items'
        /// titles.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;

        public string Title => "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());

        /// <summary>
        /// Each read builds a new list of twelve targets from this area in one fixed order, each
        /// wrapped in a new RelatedSavvyHelpTarget. Unlike the quote details items, this list keeps
        /// the item's own target, so the window appears among its own related targets.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.QuotationComparisonQuotationLock,
            SavvyHelpTarget.QuotationComparisonQuotationSelected,
            SavvyHelpTarget.QuotationComparisonQuotationRank,
            SavvyHelpTarget.QuotationComparisonQuotationName,
            SavvyHelpTarget.QuotationComparisonQuotationNotes,
            SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor,
            SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
            SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue,
            SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
            SavvyHelpTarget.QuotationComparisonQuotationPercentDifference,
            SavvyHelpTarget.QuotationComparisonQuotationStatus,
            SavvyHelpTarget.QuotationComparisonQuotationWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
    }
}
