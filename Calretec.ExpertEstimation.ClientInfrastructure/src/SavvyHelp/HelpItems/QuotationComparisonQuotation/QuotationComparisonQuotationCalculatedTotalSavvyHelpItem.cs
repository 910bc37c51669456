/*
 * Provides the help entry for the calculated total grid column in the quotation comparison
 * quotation area. Every value is fixed in the code. Content comes from the shared description
 * class, and the title is built from enum descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation;

public class QuotationComparisonQuotationCalculatedTotalSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonQuotationSavvyDescriptions.CalculatedTotal;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;
    /// <summary>
    /// This is recomputed on each read. The pattern gives the Target description, a space, the
    /// ElementType description and a trailing colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Holds the other targets of this area, leaving out its own, in the order written. Each get
    /// builds a new list, so a caller who changes it does not affect later reads.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonQuotationLock, SavvyHelpTarget.QuotationComparisonQuotationSelected, SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationName, SavvyHelpTarget.QuotationComparisonQuotationNotes, SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue, SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference, SavvyHelpTarget.QuotationComparisonQuotationStatus, SavvyHelpTarget.QuotationComparisonQuotationWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
}
