/*
 * Provides the help entry for the notes grid column of the quotation comparison quotation area.
 * Its fixed values identify where it appears, and its related targets list the sibling columns and
 * the window.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonQuotation;

public class QuotationComparisonQuotationNotesSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonQuotationSavvyDescriptions.Notes;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonQuotationNotes;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonQuotation;
    /// <summary>
    /// The title is computed fresh on every read from the Notes target description and the grid
    /// column description, and ends with a colon.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Skips Notes itself, so the list runs from Lock through Window without it. A new list is
    /// returned per access, so it can be changed without affecting the item.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonQuotationLock, SavvyHelpTarget.QuotationComparisonQuotationSelected, SavvyHelpTarget.QuotationComparisonQuotationRank,
			SavvyHelpTarget.QuotationComparisonQuotationName, SavvyHelpTarget.QuotationComparisonQuotationQuoterFactor, SavvyHelpTarget.QuotationComparisonQuotationCalculatedTotal,
			SavvyHelpTarget.QuotationComparisonQuotationIndependentCostEstimateValue, SavvyHelpTarget.QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,
			SavvyHelpTarget.QuotationComparisonQuotationPercentDifference, SavvyHelpTarget.QuotationComparisonQuotationStatus, SavvyHelpTarget.QuotationComparisonQuotationWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Quotation.htm";
}
