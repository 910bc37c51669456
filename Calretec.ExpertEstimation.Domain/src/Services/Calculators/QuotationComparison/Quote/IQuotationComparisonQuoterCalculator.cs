/*
 * Runs the calculation for one quoter, taking the quoter context made by the quoter context
 * builder and returning nothing.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Quote
{
    public interface IQuotationComparisonQuoterCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void Calculate(IQuotationComparisonQuoterCalculationContext quoterContext);
    }
}
