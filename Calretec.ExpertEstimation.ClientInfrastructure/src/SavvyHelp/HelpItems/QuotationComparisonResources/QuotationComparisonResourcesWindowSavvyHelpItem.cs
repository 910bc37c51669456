/*
 * Gives the help entry for the quotation comparison resources window as a whole. Unlike the column
 * entries, its element type is Window, so its title uses the window description. Its related
 * targets are the area's columns.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources;

public class QuotationComparisonResourcesWindowSavvyHelpItem : ISavvyHelpItem
{
    public string Content => QuotationComparisonResourcesSavvyDescriptions.Window;
    public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesWindow;
    public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;
    public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;
    /// <summary>
    /// The title pairs the Window target's description with the Window element type description and
    /// a trailing colon, and is recomputed on every read.
    /// </summary>
    public string Title => "{0} {1}:".FormatWith(EnumsExtensions.GetDescription(Target), EnumsExtensions.GetDescription(ElementType));

    /// <summary>
    /// Because this item is the window itself, the list ends with the quoted-quantity value column
    /// instead of the window. Each read returns a newly built list.
    /// </summary>
    public List<RelatedSavvyHelpTarget> RelatedHelpTargets => (new List<SavvyHelpTarget>() {
			SavvyHelpTarget.QuotationComparisonResourcesOrderNumber, SavvyHelpTarget.QuotationComparisonResourcesResourceName, SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
			SavvyHelpTarget.QuotationComparisonResourcesDescription, SavvyHelpTarget.QuotationComparisonResourcesUnit, SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
			SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor, SavvyHelpTarget.QuotationComparisonResourcesTaxImpost, SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment,
			SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity, SavvyHelpTarget.QuotationComparisonResourcesUseInProject, SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
			SavvyHelpTarget.QuotationComparisonResourcesValueInProject, SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject }.Select(t => new RelatedSavvyHelpTarget(t)).ToList());

    public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";
}
