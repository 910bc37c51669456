/*
 * Declares removal of the calculation result for one overhead cost estimate in a project,
 * returning an ICostEstimateCalculationResult.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IOverheadCostEstimateCalculationResultDeletionDomainService
{
    ICostEstimateCalculationResult RemoveCostEstimateCalculationResult(
        Guid projectId,
        Guid costEstimateId);
}
