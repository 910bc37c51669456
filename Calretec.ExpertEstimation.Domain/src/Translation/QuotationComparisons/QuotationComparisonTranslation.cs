/*
 * Translates a whole quotation comparison among entity, domain, re-insert, calculation and DTO
 * forms. Each quoter is handed to QuotationComparisonQuoterTranslation and each resource to
 * QuotationComparisonResourceTranslation; the quoter translation in turn hands quote lines down a
 * level. The quoter list is wrapped in its own list type in every form. The two-argument ToDto
 * joins the comparison to its calculation result by quoter id and passes each quoter's result
 * down, where lines are joined to line results the same way.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

/// <summary>
/// Maps a quotation comparison, with its quoters and quotation resources, between the stored
/// entity, the domain model, the calculation model, the re-insert model and the DTO sent to
/// clients.
/// </summary>
public static class QuotationComparisonTranslation
{
    /// <summary>
    /// The entity exposes its quoters through QuotationComparisonQuoterList and the domain model
    /// through QuoterList. Quoters and resources are passed as unmaterialised Select sequences.
    /// </summary>
    public static IQuotationComparisonDomainModel ToDomainModel(IQuotationComparison quotationComparison) =>
        new QuotationComparisonDomainModel(
            quotationComparison.Id,
            quotationComparison.Name,
            quotationComparison.Description,
            quotationComparison.ResourceLockId,
            new QuotationComparisonQuoterListDomainModel(
                quotationComparison.QuotationComparisonQuoterList.Quoters.Select(QuotationComparisonQuoterTranslation.ToDomainModel)),
            quotationComparison.Resources.Select(QuotationComparisonResourceTranslation.ToDomainModel));

    public static IQuotationComparison ToEntity(IQuotationComparisonDomainModel quotationComparison) =>
        new QuotationComparison(
            quotationComparison.Id,
            quotationComparison.Name,
            quotationComparison.Description,
            quotationComparison.ResourceLockId,
            new QuotationComparisonQuoterList(
                quotationComparison.QuoterList.Quoters.Select(QuotationComparisonQuoterTranslation.ToEntity)),
            quotationComparison.Resources.Select(QuotationComparisonResourceTranslation.ToEntity));

    /// <summary>
    /// Both lists are materialised with ToArray, and each quoter's estimate goes through its entity
    /// form inside the quoter translation.
    /// </summary>
    public static QuotationComparisonReinsertModel ToReinsertModel(this IQuotationComparisonDomainModel quotationComparison) =>
        new QuotationComparisonReinsertModel(
            quotationComparison.Id,
            quotationComparison.Name,
            quotationComparison.Description,
            quotationComparison.ResourceLockId,
            new QuotationComparisonQuoterListReinsertModel(
                quotationComparison.QuoterList.Quoters.Select(QuotationComparisonQuoterTranslation.ToReinsertModel).ToArray()),
            quotationComparison.Resources.Select(QuotationComparisonResourceTranslation.ToReinsertModel).ToArray());

    /// <summary>
    /// Restores a comparison under its own id and resource lock id; missing quoter or resource
    /// lists come back empty.
    /// </summary>
    public static IQuotationComparisonDomainModel ToDomainModel(QuotationComparisonReinsertModel quotationComparison) =>
        new QuotationComparisonDomainModel(
            quotationComparison.Id,
            quotationComparison.Name,
            quotationComparison.Description,
            quotationComparison.ResourceLockId,
            new QuotationComparisonQuoterListDomainModel(
                (quotationComparison.QuotationComparisonQuoterList?.Quoters ?? new QuotationComparisonQuoterReinsertModel[0])
                .Select(QuotationComparisonQuoterTranslation.ToDomainModel)),
            (quotationComparison.QuotationResources ?? new QuotationComparisonResourceReinsertModel[0])
                .Select(QuotationComparisonResourceTranslation.ToDomainModel));

    /// <summary>
    /// Description and ResourceLockId are not passed. The resources come before the quoter list in
    /// this constructor, and both lists are materialised as List.
    /// </summary>
    public static QuotationComparisonCalculationModel ToCalculationModel(IQuotationComparisonDomainModel quotationComparison) =>
        new QuotationComparisonCalculationModel(
            quotationComparison.Id,
            quotationComparison.Name,
            quotationComparison.Resources.Select(QuotationComparisonResourceTranslation.ToCalculationModel).ToList(),
            new QuotationComparisonQuoterListCalculationModel(
                quotationComparison.QuoterList.Quoters.Select(QuotationComparisonQuoterTranslation.ToCalculationModel).ToList()));

    /// <summary>
    /// Without a calculation result (a comparison that was just created) the selected quoter's
    /// name, total, difference and the statuses are empty; each quoter takes its own result when
    /// the comparison has one.
    /// </summary>
    public static QuotationComparisonDto ToDto(
        this IQuotationComparisonDomainModel quotationComparison,
        IQuotationComparisonCalculationResultDomainModel calculationResult = null)
    {
        // Indexes the quoter results by quoter id, keeping the first result for a duplicate id so
        // ToDictionary never meets a duplicate key. With no calculation result the index is null,
        // and every quoter is shown with the empty-result defaults.
        var quoterResultsById = calculationResult?.Results
            .GroupBy(quoterResult => quoterResult.Id)
            .ToDictionary(group => group.Key, group => group.First());

        // ResourceLockId is passed before Name here, unlike the domain model's order. A quoter
        // missing from the index gets null and so takes the quoter translation's no-result
        // defaults.
        return new QuotationComparisonDto(
            quotationComparison.Id,
            quotationComparison.ResourceLockId,
            quotationComparison.Name,
            quotationComparison.Description,
            calculationResult?.SelectedQuoterName,
            calculationResult?.SelectedQuoterTotal ?? decimal.Zero,
            calculationResult?.SelectedQuoterPercentageDifferent ?? decimal.Zero,
            calculationResult?.Status,
            calculationResult?.SelectedQuoterStatus,
            quotationComparison.Resources.Select(QuotationComparisonResourceTranslation.ToDto).ToList(),
            new QuotationComparisonQuoterListDto(
                quotationComparison.QuoterList.Quoters.Select(quoter => QuotationComparisonQuoterTranslation.ToDto(
                    quoter,
                    quoterResultsById != null && quoterResultsById.TryGetValue(quoter.Id, out var quoterResult) ? quoterResult : null))));
    }

    /// <summary>
    /// Maps a calculation result on its own. The selected quoter's total and difference fall back
    /// to zero when null, while its name and both statuses pass through as they are. Each quoter
    /// result goes through the single-argument quoter ToDto.
    /// </summary>
    public static QuotationComparisonResultDto ToDto(this IQuotationComparisonCalculationResultDomainModel calculationResult) =>
        new QuotationComparisonResultDto(
            calculationResult.Id,
            calculationResult.SelectedQuoterName,
            calculationResult.SelectedQuoterPercentageDifferent ?? decimal.Zero,
            calculationResult.SelectedQuoterStatus,
            calculationResult.SelectedQuoterTotal ?? decimal.Zero,
            calculationResult.Status,
            calculationResult.Results.Select(QuotationComparisonQuoterTranslation.ToDto).ToList());
}
