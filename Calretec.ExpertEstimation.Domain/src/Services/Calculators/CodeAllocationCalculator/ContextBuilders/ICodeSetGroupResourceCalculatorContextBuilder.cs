/*
 * Builds a group resource context from the run context and a resource context. Unlike the cost
 * estimate builders, it takes no schedule item context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetGroupResourceCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {
        ICodeSetGroupResourceCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceCalculatorContext resourceContext);
    }
}
