/*
 * Creates the calculation result for one direct cost estimate, identified by project id and
 * estimate id.
 */
using System;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IDirectCostEstimateCalculationResultCreationDomainService
    {
        ICostEstimateCalculationResult CreateCostEstimateCalculationResult(Guid projectId, Guid costEstimateId);
    }
}
