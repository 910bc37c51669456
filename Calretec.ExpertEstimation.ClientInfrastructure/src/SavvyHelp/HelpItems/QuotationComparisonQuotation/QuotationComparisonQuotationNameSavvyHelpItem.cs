/*
 * Gives the help entry for the name grid column in the quotation comparison quotation area. Its
 * text comes from the shared descriptions, and it links to the same help page as the other
 * columns. The title and related targets are rebuilt on each access.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation;

public class QuotationComparisonQuotationNameSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonQuotationSavvyDescriptions.Name;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationName;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;
    /// <summary>
    /// The title joins the description of the Name target and the description of the grid column
    /// element type, then ends with a colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Leaves out Name, since that is this item's own target, and keeps the other ten targets in
    /// written order. Each read wraps them in new RelatedSavvyHelpTarget objects.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonQuotationLock, SavvyHelpTarget.QuotationComparisonQuotationSelected, SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationNotes, SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor, SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue, SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference, SavvyHelpTarget.QuotationComparisonQuotationStatus, SavvyHelpTarget.QuotationComparisonQuotationWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
}
