/*
 * Runs each quotation comparison in a calculation context through three stages: it builds a
 * per-comparison context, calculates the comparison, then ranks its quotes. It then writes a
 * summary of the selected quoter and a count of unpriced quote lines onto the comparison's result,
 * and adds that result to the outer context. The outer context's CancellationToken is polled
 * between stages, so a cancelled run stops part-way, with only fully finished comparisons added.
 * The per-comparison context is the shared state: the comparison calculator and the ranker act on
 * it, and SummariseResults reads its model and edits its Result.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Comparison;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    public class QuotationComparisonCalculator : IQuotationComparisonCalculator, IAmAQuotationComparisonCalculatorDependency
    {
        private readonly IQuotationComparisonComparisonCalculatorContextBuilder _contextBuilder;

        private readonly IQuotationComparisonComparisonCalculator _quotationComparisonComparisonCalculator;

        private readonly IQuotationComparisonQuoteRankingCalculator _quotationComparisonQuoteRankingCalculator;

        public QuotationComparisonCalculator(
            IQuotationComparisonComparisonCalculatorContextBuilder contextBuilder,
            IQuotationComparisonComparisonCalculator quotationComparisonComparisonCalculator,
            IQuotationComparisonQuoteRankingCalculator quotationComparisonQuoteRankingCalculator)
        {
            _contextBuilder = contextBuilder;
            _quotationComparisonComparisonCalculator = quotationComparisonComparisonCalculator;
            _quotationComparisonQuoteRankingCalculator = quotationComparisonQuoteRankingCalculator;
        }

        /// <summary>
        /// Comparisons are handled one at a time, in the order of context.QuotationComparisons. An
        /// empty sequence adds no results.
        /// </summary>
        public void Calculate(IQuotationComparisonCalculationContext context)
        {
            foreach (var quotationComparison in context.QuotationComparisons)
            {
                // Cancellation returns rather than throwing, so a caller has to check the token
                // itself to learn that the results are partial.
                if (context.CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var comparisonContext = _contextBuilder.Build(context, quotationComparison);
                _quotationComparisonComparisonCalculator.Calculate(comparisonContext);

                if (context.CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Ranking runs only after the comparison calculator has filled in the same
                // comparison context.
                _quotationComparisonQuoteRankingCalculator.RankQuotes(comparisonContext);

                if (context.CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // SummariseResults reads the per-quoter entries in
                // comparisonContext.Result.Results, so it runs after both calculation stages.
                SummariseResults(comparisonContext);

                // A result is added only once all stages are done. A cancellation seen above
                // leaves this comparison out entirely.
                context.AddResult(comparisonContext.Result);
            }
        }

        /// <summary>
        /// Fills the summary fields of comparisonContext.Result. It always sets the selected
        /// quoter's name, and sets that quoter's status, total and percentage difference when the
        /// quoter has a result entry. It also sets a status line counting unpriced quote lines.
        /// </summary>
        private void SummariseResults(IQuotationComparisonComparisonCalculatorContext comparisonContext)
        {
            decimal? selectedQuoterTotal = null;
            decimal? selectedQuoterPercentageDifferent = null;
            string status;
            string selectedQuoterStatus = null;

            // SingleOrDefault throws InvalidOperationException if more than one quoter has
            // SelectedQuote set, and gives null if none has.
            var selectedQuoter =
                comparisonContext.QuotationComparisonCalculationModel.QuoterList.Quoters.SingleOrDefault(
                    quoter => quoter.SelectedQuote);

            // A comparison with no selected quoter fails the whole run with an exception naming
            // the comparison, instead of producing a result.
            if (selectedQuoter == null)
            {
                throw new
                    QuotationComparisonNoSelectedQuoterException(comparisonContext.QuotationComparisonCalculationModel
                        .Name);
            }

            var selectedQuoterName = selectedQuoter.Name;

            // Result entries are matched to the selected quoter by Id. With no matching entry, the
            // selected total, percentage and status stay null, while the name is still set.
            var selectedQuoterResult =
                comparisonContext.Result.Results.SingleOrDefault(result => result.Id == selectedQuoter.Id);

            if (selectedQuoterResult != null)
            {
                selectedQuoterStatus = selectedQuoterResult.Status;
                selectedQuoterTotal = selectedQuoterResult.QuoteTotal;
                // The percentage is copied into the summary before the entry's own value is zeroed
                // below, so the summary keeps the figure set by the earlier stages.
                selectedQuoterPercentageDifferent = selectedQuoterResult.PercentageDifference;
                
                // Ensure we don't present a comparison against the selected quote
                selectedQuoterResult.PercentageDifference = decimal.Zero;
            }

            // Every QuoteLine that's not 'Original values' should have an indepedent rate!
            var quotersWithUnpricedLines = comparisonContext.QuotationComparisonCalculationModel.QuoterList.Quoters
                .Select(quoter => new
                {
                    Quoter = quoter,
                    NumberOfUnpricedQuoteLines = quoter.QuoteLines.Count(quoteLine => quoteLine.QuotersRate.IsZero())
                })
                .Where(anon => anon.Quoter.Name != "Original Values" && anon.NumberOfUnpricedQuoteLines != 0)
                .ToArray();
            
            // Example: quoter A has two lines whose QuotersRate IsZero and quoter B has one, so
            // unpricedResources is 3 and Length is 2. Pluralize picks the noun for each count,
            // giving "3 unpriced … from 2 …". A quoter whose Name is exactly "Original Values" is
            // never counted.
            if (quotersWithUnpricedLines.Any())
            {
                var unpricedResources = quotersWithUnpricedLines.Sum(anon => anon.NumberOfUnpricedQuoteLines);
                status =
                    $"{unpricedResources} unpriced {StringExtensions.Pluralize(unpricedResources, "Resource", "Resources")} from {quotersWithUnpricedLines.Length} {StringExtensions.Pluralize(quotersWithUnpricedLines.Length, "Quoter", "Quoters")}";
            }
            else
            {
                // With no unpriced lines the status is fixed text, which, unlike the other branch,
                // ends with a full stop.
                status = "0 unpriced Resources.";
            }

            // All five summary fields are written together at the end, so an exception above
            // leaves them unset on Result.
            comparisonContext.Result.SelectedQuoterName = selectedQuoterName;
            comparisonContext.Result.SelectedQuoterTotal = selectedQuoterTotal;
            comparisonContext.Result.SelectedQuoterPercentageDifferent = selectedQuoterPercentageDifferent;
            comparisonContext.Result.Status = status;
            comparisonContext.Result.SelectedQuoterStatus = selectedQuoterStatus;
        }
    }
}
