/*
 * Declares the redistribution entry point: a void Redistribute that acts on the usage context it
 * receives.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public interface ICodeSetIncomeRedistributer : IAmACodeAllocationCalculatorDependency
    {
        void Redistribute(ICodeSetResourceUsageCalculatorContext context);
    }
}
