/*
 * Runs the calculation for one quotation comparison and returns nothing, so it works through the
 * comparison context it receives.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Comparison
{
    public interface IQuotationComparisonComparisonCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void Calculate(IQuotationComparisonComparisonCalculatorContext comparisonContext);
    }
}
