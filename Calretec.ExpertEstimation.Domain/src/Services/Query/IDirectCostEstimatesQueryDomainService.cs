/*
 * Fetches a project's updatable cost estimates, either one by id or as a dictionary keyed by Guid.
 * One overload is limited to a set of specific estimate ids, and both dictionary forms take
 * doNotCache, which defaults to false.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IDirectCostEstimatesQueryDomainService
    {
        IUpdatableCostEstimate GetCostEstimate(Guid projectId, Guid costEstimateId);
        IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId, bool doNotCache = false);
        IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId, ISet<Guid> specificCostEstimateIds, bool doNotCache = false);
    }
}
