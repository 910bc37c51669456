/*
 * Supplies help for the value-in-project grid column of the quotation comparison resources area.
 * It points to the resource help page rather than the quotation page. The title and related
 * targets come from enum descriptions and are rebuilt on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources;

public class QuotationComparisonResourcesValueInProjectSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonResourcesSavvyDescriptions.ValueInProject;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesValueInProject;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;
    /// <summary>
    /// For example, the title is the ValueInProject target description, a space, the GridColumn
    /// description and a colon, evaluated each time it is read.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Lists the resource area's targets except this column. It keeps the quoted-quantity value
    /// column and the window, and each access builds a new list of RelatedSavvyHelpTarget objects.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonResourcesOrderNumber, SavvyHelpTarget.QuotationComparisonResourcesResourceName, SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
			SavvyHelpTarget.QuotationComparisonResourcesDescription, SavvyHelpTarget.QuotationComparisonResourcesUnit, SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
			SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor, SavvyHelpTarget.QuotationComparisonResourcesTaxImpost, SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment,
			SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity, SavvyHelpTarget.QuotationComparisonResourcesUseInProject, SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
			SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject, SavvyHelpTarget.QuotationComparisonResourcesWindow }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
}
