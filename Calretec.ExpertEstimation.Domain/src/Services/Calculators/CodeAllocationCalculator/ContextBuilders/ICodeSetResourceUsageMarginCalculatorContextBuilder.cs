/*
 * Declares the builder for a margin context built from a project's margin results.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceUsageMarginCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Takes project-wide margin results only, with no schedule item or resource context.
        /// </summary>
        ICodeSetResourceUsageMarginCalculatorContext Build(
            IProjectMarginResults marginResults);
    }
}
