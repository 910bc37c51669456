/*
 * Creates the calculation result for one overhead cost estimate, with the same signature as its
 * direct counterpart.
 */
using System;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IOverheadCostEstimateCalculationResultCreationDomainService
    {
        ICostEstimateCalculationResult CreateCostEstimateCalculationResult(Guid projectId, Guid costEstimateId);
    }
}
