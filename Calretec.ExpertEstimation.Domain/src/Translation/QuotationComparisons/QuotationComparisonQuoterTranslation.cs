/*
 * Translates a quoter, its quote lines and its independent cost estimate among entity, domain,
 * re-insert, calculation and DTO forms. Each quote line goes through
 * QuotationComparisonQuoteLineTranslation. The estimate goes through the cost estimate
 * translation, by way of its entity form when a re-insert model is built. The two-argument ToDto
 * pairs each line with its calculation result by line id. QuotationComparisonTranslation calls
 * these methods per quoter in the same way.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

/// <summary>
/// Maps a quoter, with its quote lines and independent cost estimate, between the stored entity,
/// the domain model, the calculation model, the re-insert model and the DTO sent to clients.
/// </summary>
public static class QuotationComparisonQuoterTranslation
{
    /// <summary>
    /// A quoter stored without an independent cost estimate gets an empty one.
    /// </summary>
    public static IQuotationComparisonQuoterDomainModel ToDomainModel(IQuoter quoter) =>
        new QuotationComparisonQuoterDomainModel(
            quoter.Id,
            quoter.Name,
            quoter.Notes,
            quoter.QuoterFactor,
            quoter.SelectedQuote,
            quoter.SelectedQuoteConfirmed,
            quoter.QuoteLines.Select(QuotationComparisonQuoteLineTranslation.ToDomainModel),
            quoter.IndependentCostEstimate?.ToDomainModel() ?? new CostEstimateDomainModel(),
            quoter.AutomaticProportioning);

    public static IQuoter ToEntity(IQuotationComparisonQuoterDomainModel quoter) =>
        new Quoter(
            quoter.Id,
            quoter.Name,
            quoter.Notes,
            quoter.QuoterFactor,
            quoter.SelectedQuote,
            quoter.SelectedQuoteConfirmed,
            quoter.QuoteLines.Select(QuotationComparisonQuoteLineTranslation.ToEntity).ToArray(),
            quoter.IndependentCostEstimate.ToEntity(),
            quoter.AutomaticProportioning);

    /// <summary>
    /// The estimate is turned into an entity and then into its re-insert form. Notes follows
    /// QuoterFactor in this constructor, unlike the others in this class.
    /// </summary>
    public static QuotationComparisonQuoterReinsertModel ToReinsertModel(IQuotationComparisonQuoterDomainModel quoter) =>
        new QuotationComparisonQuoterReinsertModel(
            quoter.Id,
            quoter.Name,
            quoter.QuoterFactor,
            quoter.Notes,
            quoter.SelectedQuote,
            quoter.SelectedQuoteConfirmed,
            quoter.QuoteLines.Select(QuotationComparisonQuoteLineTranslation.ToReinsertModel).ToArray(),
            CostEstimateTranslation.ToReinsertModel(quoter.IndependentCostEstimate.ToEntity()),
            quoter.AutomaticProportioning);

    /// <summary>
    /// Restores a quoter under its own id; a model without an independent cost estimate gets an
    /// empty one.
    /// </summary>
    public static IQuotationComparisonQuoterDomainModel ToDomainModel(QuotationComparisonQuoterReinsertModel quoter) =>
        new QuotationComparisonQuoterDomainModel(
            quoter.Id,
            quoter.Name,
            quoter.Notes,
            quoter.QuoterFactor,
            quoter.SelectedQuote,
            quoter.SelectedQuoteConfirmed,
            (quoter.QuoteLines ?? new QuotationComparisonQuoteLineReinsertModel[0])
                .Select(QuotationComparisonQuoteLineTranslation.ToDomainModel),
            quoter.IndependentCostEstimate != null
                ? CostEstimateTranslation.FromReinsertModel(quoter.IndependentCostEstimate).ToDomainModel()
                : new CostEstimateDomainModel(),
            quoter.AutomaticProportioning);

    /// <summary>
    /// Notes and the independent cost estimate are not passed, the lines become a List, and
    /// SelectedQuoteConfirmed moves to the end.
    /// </summary>
    public static IQuotationComparisonQuoterCalculationModel ToCalculationModel(IQuotationComparisonQuoterDomainModel quoter) =>
        new QuotationComparisonQuoterCalculationModel(
            quoter.Id,
            quoter.Name,
            quoter.QuoterFactor,
            quoter.SelectedQuote,
            quoter.QuoteLines.Select(QuotationComparisonQuoteLineTranslation.ToCalculationModel).ToList(),
            quoter.AutomaticProportioning,
            quoter.SelectedQuoteConfirmed);

    /// <summary>
    /// Without a calculation result (a quoter that was just added or cloned) the rank, totals,
    /// difference and status are empty; each line takes its own result when the quoter has one.
    /// </summary>
    public static QuoterDto ToDto(
        IQuotationComparisonQuoterDomainModel quoter,
        IQuotationComparisonQuoterCalculationResultDomainModel quoterResult = null)
    {
        // Indexes the quoter's line results by line id. Grouping first keeps only the first result
        // for a duplicate id, where a plain ToDictionary would throw on the duplicate key. Results
        // with ids A, A and B give entries for A (the first) and B. With no quoter result the
        // whole null-conditional chain gives null.
        var lineResultsById = quoterResult?.QuoteLineCalculationResults
            .GroupBy(lineResult => lineResult.Id)
            .ToDictionary(group => group.Key, group => group.First());

        // A line whose id has no entry, or every line when there is no index, gets the line
        // translation's no-result defaults. The estimate total is zero when either the quoter
        // result or its estimate result is missing, and Status stays null.
        return new QuoterDto(
            quoter.Id,
            quoter.Name,
            quoter.Notes,
            quoter.QuoterFactor,
            quoter.SelectedQuote,
            quoter.SelectedQuoteConfirmed,
            quoterResult?.Rank ?? 0,
            quoterResult?.QuoteTotal ?? decimal.Zero,
            quoterResult?.PercentageDifference ?? decimal.Zero,
            quoter.QuoteLines.Select(quoteLine => QuotationComparisonQuoteLineTranslation.ToDto(
                quoteLine,
                lineResultsById != null && lineResultsById.TryGetValue(quoteLine.Id, out var lineResult) ? lineResult : null)),
            quoterResult?.IndependentCostEstimateCalculationResult?.Total ?? decimal.Zero,
            quoter.AutomaticProportioning,
            quoterResult?.Status,
            quoterResult?.CalculatedTotal ?? decimal.Zero);
    }

    /// <summary>
    /// Maps a quoter's result on its own. Each line result goes through the single-argument line
    /// ToDto and is materialised as a List.
    /// </summary>
    public static QuotationComparisonQuoterResultDto ToDto(IQuotationComparisonQuoterCalculationResultDomainModel quoterResult) =>
        new QuotationComparisonQuoterResultDto(
            quoterResult.Id,
            quoterResult.Status,
            quoterResult.CalculatedTotal,
            quoterResult.PercentageDifference,
            quoterResult.QuoteTotal,
            quoterResult.Rank,
            quoterResult.IndependentCostEstimateCalculationResult?.Total ?? decimal.Zero,
            quoterResult.QuoteLineCalculationResults.Select(QuotationComparisonQuoteLineTranslation.ToDto).ToList());
}
