/*
 * Declares one redistribution step: Execute acts on the usage and redistribution contexts, and the
 * get-only Step returns a CodeSetIncomeRedistributerStep value.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps
{
    public interface ICodeSetIncomeRedistributerStep : IAmACodeAllocationCalculatorDependency
    {
        void Execute(ICodeSetResourceUsageCalculatorContext context, IIncomeRedistributionCalculatorContext redistributionContext);
        CodeSetIncomeRedistributerStep Step { get; }
    }
}
