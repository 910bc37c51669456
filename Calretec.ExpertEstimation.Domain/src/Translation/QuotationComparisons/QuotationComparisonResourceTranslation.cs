/*
 * Translates a quotation resource among its five forms by copying Id, ResourceId, QuotedQuantity
 * and LineNumber one to one. Only the re-insert model's constructor takes LineNumber second.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

/// <summary>
/// Maps a quotation comparison's resource (the link to a project resource, with its quoted
/// quantity and line number) between its stored, domain, calculation, re-insert and DTO forms.
/// </summary>
public static class QuotationComparisonResourceTranslation
{
    /// <summary>
    /// Used per resource by QuotationComparisonTranslation when loading a stored comparison.
    /// </summary>
    public static IQuotationComparisonResourceDomainModel ToDomainModel(IQuotationResource resource) =>
        new QuotationComparisonResourceDomainModel(resource.Id, resource.ResourceId, resource.QuotedQuantity, resource.LineNumber);

    public static IQuotationResource ToEntity(IQuotationComparisonResourceDomainModel resource) =>
        new QuotationResource(resource.Id, resource.ResourceId, resource.QuotedQuantity, resource.LineNumber);

    public static QuotationComparisonResourceReinsertModel ToReinsertModel(IQuotationComparisonResourceDomainModel resource) =>
        new QuotationComparisonResourceReinsertModel(resource.Id, resource.LineNumber, resource.ResourceId, resource.QuotedQuantity);

    /// <summary>
    /// The reverse of ToReinsertModel, back in the Id, ResourceId, QuotedQuantity, LineNumber order
    /// and keeping the saved id.
    /// </summary>
    public static IQuotationComparisonResourceDomainModel ToDomainModel(QuotationComparisonResourceReinsertModel resource) =>
        new QuotationComparisonResourceDomainModel(resource.Id, resource.ResourceId, resource.QuotedQuantity, resource.LineNumber);

    /// <summary>
    /// The calculation model receives the same four values as the domain model.
    /// </summary>
    public static QuotationComparisonResourceCalculationModel ToCalculationModel(IQuotationComparisonResourceDomainModel resource) =>
        new QuotationComparisonResourceCalculationModel(resource.Id, resource.ResourceId, resource.QuotedQuantity, resource.LineNumber);

    /// <summary>
    /// Also callable as an extension on the domain model. QuotationComparisonTranslation.ToDto uses
    /// it as a method group and materialises the result as a List.
    /// </summary>
    public static QuotationComparisonResourceDto ToDto(this IQuotationComparisonResourceDomainModel resource) =>
        new QuotationComparisonResourceDto(resource.Id, resource.ResourceId, resource.QuotedQuantity, resource.LineNumber);
}
