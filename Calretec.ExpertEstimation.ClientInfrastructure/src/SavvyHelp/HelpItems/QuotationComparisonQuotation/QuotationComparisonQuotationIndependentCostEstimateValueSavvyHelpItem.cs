/*
 * Describes the independent cost estimate value grid column for the quotation comparison quotation
 * help. Its content, target, element type, area and help page are all constants. The title and
 * related links are derived each time they are read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation;

public class QuotationComparisonQuotationIndependentCostEstimateValueSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonQuotationSavvyDescriptions.IndependentCostEstimateValue;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;
    /// <summary>
    /// For example, the title reads as the Target's description, then the GridColumn description,
    /// then a colon. Both come from the enums' descriptions, not from text held in this class.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Covers the area's targets except this column, including the calculated total. Each target is
    /// wrapped in a RelatedSavvyHelpTarget, and a fresh list is returned on each access.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonQuotationLock, SavvyHelpTarget.QuotationComparisonQuotationSelected, SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationName, SavvyHelpTarget.QuotationComparisonQuotationNotes, SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor,
			SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal, SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference, SavvyHelpTarget.QuotationComparisonQuotationStatus, SavvyHelpTarget.QuotationComparisonQuotationWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
}
