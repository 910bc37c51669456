/*
 * Gathers the inputs that one SharedQuoteLinesCalculator run needs for a single quoter: the
 * comparison, the quoter, the automatic-proportioning flag, the independent cost estimate and the
 * quote line models. The currencies are handed to the base class. IsOriginalValuesQuoter is worked
 * out once here rather than on each read.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
    public class SharedQuoteLinesCalculatorContext : QuotationComparisonSharedCalculationContextBase, ISharedQuoteLinesCalculatorContext
    {
        public SharedQuoteLinesCalculatorContext(QuotationComparisonCalculationModel quotationComparison, IQuotationComparisonQuoterCalculationModel quoter, bool automaticallyProportion, QuotationComparisonQuoteLineCalculationModel[] quoteLineCalculationModels, ProjectCurrencyCalculationModel[] currencies, decimal independentCostEstimateValue)
            : base(currencies)
        {
            IndependentCostEstimateValue = independentCostEstimateValue;
            QuotationComparison = quotationComparison;
            Quoter = quoter;
            AutomaticallyProportion = automaticallyProportion;
            QuoteLineCalculationModels = quoteLineCalculationModels;
            // Detected only by this calvetro, case-sensitive name, so renaming the quoter changes
            // which branch the calculator takes.
            IsOriginalValuesQuoter = Quoter.Name == "Original Values";
        }

        public QuotationComparisonCalculationModel QuotationComparison { get; }
        public IQuotationComparisonQuoterCalculationModel Quoter { get; }

        public bool AutomaticallyProportion { get; }

        public decimal IndependentCostEstimateValue { get; }
        public QuotationComparisonQuoteLineCalculationModel[] QuoteLineCalculationModels { get; }

        public bool IsOriginalValuesQuoter { get; }

        /// <summary>
        /// Scans the comparison's resources on every call. It returns null when no resource has the
        /// id, which the calculator turns into an exception, and SingleOrDefault throws
        /// InvalidOperationException when two resources share it.
        /// </summary>
        public QuotationComparisonResourceCalculationModel GetQuoteResourceForId(Guid quotationResourceId)
        {
            return QuotationComparison.ComparisonResources.SingleOrDefault(resource => resource.Id == quotationResourceId);
        }
    }
}
