/*
 * Entry point for a whole quotation comparison run. It returns nothing, so outcomes go to the
 * context, which offers AddResult.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    public interface IQuotationComparisonCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void Calculate(IQuotationComparisonCalculationContext context);
    }
}
