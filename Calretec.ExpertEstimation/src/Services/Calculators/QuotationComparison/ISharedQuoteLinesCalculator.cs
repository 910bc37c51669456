/*
 * Declares one void Calculate call that receives all its input through a shared quote lines
 * context.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
    public interface ISharedQuoteLinesCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void Calculate(ISharedQuoteLinesCalculatorContext context);
    }
}
