/*
 * Declares the builder that turns estimated costs for one resource type into a code set calculator
 * context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceTypeEstimatedCostsContextBuilder :
       ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Like the project estimated costs builder, it takes one domain object and no enclosing
        /// context.
        /// </summary>
        ICodeSetResourceTypeEstimatedCostsContext Build(
            IResourceTypeEstimatedCosts resourceTypeEstimatedCosts);
    }
}
