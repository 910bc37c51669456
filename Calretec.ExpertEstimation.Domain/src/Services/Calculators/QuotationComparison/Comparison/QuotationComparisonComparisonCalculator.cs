/*
 * Runs the per-quoter stage of a quotation comparison: for every quoter in the comparison model it
 * asks the context builder for a quoter-specific context and then hands that context to the quoter
 * calculator, so the two injected services work as a build-then-calculate pair driven by one loop.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Quote;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Comparison
{
    internal class QuotationComparisonComparisonCalculator : IQuotationComparisonComparisonCalculator, IAmAQuotationComparisonCalculatorDependency
    {
        private readonly IQuotationComparisonQuoterCalculator _quotationComparisonQuoterCalculator;
        private readonly IQuotationComparisonQuoterCalculationContextBuilder _quotationComparisonQuoterCalculationContextBuilder;

        public QuotationComparisonComparisonCalculator(
            IQuotationComparisonQuoterCalculator quotationComparisonQuoterCalculator,
            IQuotationComparisonQuoterCalculationContextBuilder quotationComparisonQuoterCalculationContextBuilder
        )
        {
            _quotationComparisonQuoterCalculator = quotationComparisonQuoterCalculator;
            _quotationComparisonQuoterCalculationContextBuilder = quotationComparisonQuoterCalculationContextBuilder;
        }

        /// <summary>
        /// Processes quoters one at a time in list order. An empty quoter list leaves the
        /// comparison untouched. Each context must be built before its calculation, because the
        /// calculator reads everything from it.
        /// </summary>
        public void Calculate(IQuotationComparisonComparisonCalculatorContext comparisonContext)
        {
            foreach (var quoter in comparisonContext.QuotationComparisonCalculationModel.QuoterList.Quoters)
            {
                var quoterContext = _quotationComparisonQuoterCalculationContextBuilder.Build(comparisonContext, quoter);

                _quotationComparisonQuoterCalculator.Calculate(quoterContext);
            }
        }
    }
}
