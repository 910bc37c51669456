/*
 * Declares the builder that wraps a project's estimated costs in a code set calculator context.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetProjectEstimatedCostsContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Takes a single domain object and no enclosing calculation context, unlike the schedule
        /// item and line builders.
        /// </summary>
        ICodeSetProjectEstimatedCostsContext Build(IProjectEstimatedCosts projectEstimatedCosts);
    }
}
