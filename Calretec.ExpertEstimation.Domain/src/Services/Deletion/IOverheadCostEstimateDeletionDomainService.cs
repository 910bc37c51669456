/*
 * Declares removal of one overhead cost estimate by id in a project, returning an ICostEstimate.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IOverheadCostEstimateDeletionDomainService
{
    ICostEstimate RemoveCostEstimate(
        Guid projectId,
        Guid costEstimateId);
}
