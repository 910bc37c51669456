/*
 * Declares a lookup of cost estimate calculation results for a set of estimate ids in a project,
 * returned keyed by Guid.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IDirectCostEstimateCalculationResultsUpdateDomainService
    {
        IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultssByIdForUpdating(Guid projectId, ISet<Guid> estimateIds);
    }
}
