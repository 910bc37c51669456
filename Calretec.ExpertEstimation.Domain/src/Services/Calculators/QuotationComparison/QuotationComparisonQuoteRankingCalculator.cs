/*
 * Ranks the calculated quotes by total and records how far each one sits from the selected quote,
 * writing Rank and PercentageDifference onto the result objects held in the context. Exactly one
 * quoter must be flagged as selected, and that quoter must have a calculated result. Otherwise an
 * exception naming the comparison is thrown before any result is changed. SingleOrDefault also
 * throws if more than one quoter or result matches.
 */
#region Using Directives

using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Interfaces;

#endregion

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
	public class QuotationComparisonQuoteRankingCalculator : IQuotationComparisonQuoteRankingCalculator, IAmAQuotationComparisonCalculatorDependency
    {
        public void RankQuotes(IQuotationComparisonComparisonCalculatorContext context)
        {
	        var selectedQuote = context.QuotationComparisonCalculationModel.QuoterList.Quoters.SingleOrDefault(quoter => quoter.SelectedQuote);

	        if(selectedQuote == null)
	        {
		        throw new QuotationComparisonNoSelectedQuoterException(context.QuotationComparisonCalculationModel.Name);
	        }

	        var selectedQuoteResult = context.Result.Results.SingleOrDefault(quoteResult => quoteResult.Id == selectedQuote.Id);

			if (selectedQuoteResult == null)
			{
				throw new QuotationComparisonNoSelectedQuoterCalculatedResultException(context.QuotationComparisonCalculationModel.Name);
			}

			// Ascending order makes rank 1 the cheapest quote; OrderBy is stable, so equal totals
			// keep their existing order.
			var rankedResults = context.Result.Results.OrderBy(i => i.QuoteTotal).ToArray();

	        for (var i = 0; i < rankedResults.Length; i++)
	        {
		        var result = rankedResults[i];
		        result.Rank = i + 1;

				if (result.Id == selectedQuote.Id)
		        {
					// When the selected quote is cheapest it is measured against the runner-up:
					// selected 80 and next 100 give (100 - 80) / 80 = 0.25.
					if (i == 0)
					{
						if (rankedResults.Length == 1)
						{
							result.PercentageDifference = 0;
						}
						else if (rankedResults[1].QuoteTotal != 0M && result.QuoteTotal == 0M)
						{
							// A zero-priced selected quote against a non-zero runner-up gets -1
							// rather than the zero that CalculatePercentage would return for a
							// zero divisor.
							result.PercentageDifference = -1;
						}
						else
						{
							result.PercentageDifference = CalculatePercentage(rankedResults[1].QuoteTotal , result.QuoteTotal);
						}
					}
					else
					{
						// For example, with the cheapest at 90 and the selected quote at 100, the
						// value is (90 - 100) / 100 = -0.1.
						result.PercentageDifference = CalculatePercentage(rankedResults[0].QuoteTotal, result.QuoteTotal);
					}
				}
				else
				{
					// Every other quote is expressed relative to the selected one: 120 against a
					// selected 100 gives 0.2.
					result.PercentageDifference = CalculatePercentage(result.QuoteTotal, selectedQuoteResult.QuoteTotal);
				}
	        }
        }

		/// <summary>
		/// Returns a fraction, not a value multiplied by 100, and returns 0 when the divisor is
		/// zero.
		/// </summary>
		private decimal CalculatePercentage(decimal primary, decimal divisor)
		{
			if (divisor == 0M)
			{
				return 0M;
			}

			return (primary - divisor) / divisor;
		}
    }
}
