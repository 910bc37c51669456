/*
 * Reads a project's cost estimate calculation results, either one at a time or as a dictionary
 * keyed by Guid. One overload narrows the results to a set of ids, and doNotCache, false by
 * default, lets callers skip caching.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IDirectCostEstimateCalculationResultsQueryDomainService
    {
        ICostEstimateCalculationResult GetCostEstimateCalculationResult(Guid projectId, Guid resultId);
        IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId, bool doNotCache = false);
        IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId, ISet<Guid> specificResultIds, bool doNotCache = false);
    }
}
