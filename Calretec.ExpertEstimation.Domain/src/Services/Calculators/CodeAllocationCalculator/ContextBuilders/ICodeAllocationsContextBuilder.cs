/*
 * Builds an ICodeAllocationsContext from an ICodeSet and is marked as a code allocation calculator
 * dependency.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using CodeAllocationCalculator.Calculators;

    public interface ICodeAllocationsContextBuilder : IAmACodeAllocationCalculatorDependency
    {
        ICodeAllocationsContext Build(ICodeSet codeSet);
    }
}
