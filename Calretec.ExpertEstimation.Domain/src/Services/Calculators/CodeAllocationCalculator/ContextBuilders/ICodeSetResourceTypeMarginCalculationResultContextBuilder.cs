/*
 * Declares the builder that wraps a resource type margin calculation result in a code set
 * calculator context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceTypeMarginCalculationResultContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Takes only the margin result, so it needs no schedule item or resource context.
        /// </summary>
        ICodeSetResourceTypeMarginCalculationResultContext Build(
            IResourceTypeMarginCalculationResult marginCalculationResult);
    }
}
