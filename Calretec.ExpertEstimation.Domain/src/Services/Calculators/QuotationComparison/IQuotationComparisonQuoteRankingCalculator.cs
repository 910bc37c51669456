/*
 * Ranks the quotes of one comparison using the per-comparison context; with no return value,
 * rankings are recorded through that context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    public interface IQuotationComparisonQuoteRankingCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void RankQuotes(IQuotationComparisonComparisonCalculatorContext context);
    }
}
