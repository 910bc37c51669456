/*
 * Gives the shared quote lines calculation one quoter's view of a quotation comparison: the
 * comparison model, the quoter, its quote line models, resource lookup by id, an original-values
 * flag and proportioning settings, on top of the shared currencies.
 */
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using System;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
    public interface ISharedQuoteLinesCalculatorContext : IQuotationComparisonSharedCalculationContextBase
    {
        QuotationComparisonCalculationModel QuotationComparison { get; }

        IQuotationComparisonQuoterCalculationModel Quoter { get; }

        QuotationComparisonQuoteLineCalculationModel[] QuoteLineCalculationModels { get; }

        bool IsOriginalValuesQuoter { get; }

        QuotationComparisonResourceCalculationModel GetQuoteResourceForId(Guid quotationResourceId);

        bool AutomaticallyProportion { get; }

        decimal IndependentCostEstimateValue { get; }
    }
}
