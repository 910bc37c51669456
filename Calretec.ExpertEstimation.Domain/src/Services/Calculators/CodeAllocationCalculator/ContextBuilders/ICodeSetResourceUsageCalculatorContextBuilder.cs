/*
 * Declares the builder for the top-level resource usage context. Many builders, helpers, steps and
 * processors here take that context as their first argument.
 */
using System;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceUsageCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Starts a calculation for one project and one code set. The cancellation token is passed
        /// here because ICodeAllocationCalculatorStep.Execute receives only this context.
        /// maxGroupResourceUsageAccumulationLevel is a setting for the whole run, while each
        /// resource context gets its own current level.
        /// </summary>
        ICodeSetResourceUsageCalculatorContext Build(
            Guid projectId,
            CancellationToken cancellationToken,
            ICodeSet codeSet,
            int maxGroupResourceUsageAccumulationLevel,
            CodeAllocationCalculationTarget calculationTarget);
    }
}
