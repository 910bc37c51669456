/*
 * Declares removal of one direct cost estimate by id, returning an ICostEstimate.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IDirectCostEstimateDeletionDomainService
{
    ICostEstimate RemoveCostEstimate(
        Guid projectId,
        Guid costEstimateId);
}
