/*
 * Supplies help for the lock grid column of the quotation comparison quotation area. It shares the
 * area, element type and help page with its sibling items. Its related links point at the
 * remaining columns and the window.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation;

public class QuotationComparisonQuotationLockSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonQuotationSavvyDescriptions.Lock;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationLock;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;
    /// <summary>
    /// Because this is expression-bodied, the descriptions of Target and ElementType are looked up
    /// again on every access and joined before a colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Because Lock is its own target, the list begins at Selected and leaves Lock out. A new list
    /// is made per read, so changes made by a consumer are not kept.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonQuotationSelected, SavvyHelpTarget.QuotationComparisonQuotationRank, SavvyHelpTarget.QuotationComparisonQuotationName,
			SavvyHelpTarget.QuotationComparisonQuotationNotes, SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor, SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue, SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference, SavvyHelpTarget.QuotationComparisonQuotationStatus, SavvyHelpTarget.QuotationComparisonQuotationWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
}
