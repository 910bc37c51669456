/*
 * Declares a strategy contract for filling a builder context with code allocations drawn from one
 * code set, and marks its implementations as calculator dependencies.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public interface ICodeAllocationsBuilderStrategy :
        IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Returns nothing, so whatever it constructs has to be read back from its arguments, such
        /// as the builder context, or from state the implementation keeps.
        /// </summary>
        void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context);
    }
}
