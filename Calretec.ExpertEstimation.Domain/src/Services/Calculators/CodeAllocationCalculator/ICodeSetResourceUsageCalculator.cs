/*
 * Declares a void Calculate over ICodeSetResourceUsageCalculatorContext, marked as a code
 * allocation calculator dependency like the calculators above.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator
{
    public interface ICodeSetResourceUsageCalculator : IAmACodeAllocationCalculatorDependency
    {
        void Calculate(ICodeSetResourceUsageCalculatorContext context);
    }
}
