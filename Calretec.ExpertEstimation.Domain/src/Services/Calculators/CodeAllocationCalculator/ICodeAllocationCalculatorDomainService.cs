/*
 * Declares the domain service entry point: given a project id, a cancellation token, a code set
 * id, a maximum group resource accumulation level and a calculation target, it returns one
 * ICodeSetCodeAllocationValue.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator
{
    public interface ICodeAllocationCalculatorDomainService
    {
        ICodeSetCodeAllocationValue CalculateCodeSetResourceUsage(Guid projectId, System.Threading.CancellationToken cancellationToken, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel, CodeAllocationCalculationTarget calculationTarget);
    }
}
