/*
 * Declares removal of the calculation result for one direct cost estimate in a project, returning
 * an ICostEstimateCalculationResult.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IDirectCostEstimateCalculationResultDeletionDomainService
{
    ICostEstimateCalculationResult RemoveCostEstimateCalculationResult(
        Guid projectId, 
        Guid costEstimateId);
}
