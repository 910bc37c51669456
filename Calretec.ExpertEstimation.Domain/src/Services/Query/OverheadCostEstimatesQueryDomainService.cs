/*
 * Looks up a project's cost estimates through the aggregate repository's read view, keyed by
 * estimate id. The filtered overload reuses the unfiltered one, and the single lookup always
 * passes false for doNotCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class OverheadCostEstimatesQueryDomainService : DomainService, IOverheadCostEstimatesQueryDomainService
    {
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;

        public OverheadCostEstimatesQueryDomainService(
            IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
        }

        /// <summary>
        /// Returns null when the project holds no estimate with costEstimateId.
        /// </summary>
        public IUpdatableCostEstimate GetCostEstimate(Guid projectId, Guid costEstimateId)
        {
            if (!_costEstimateAggregateRepository
                .GetForRead(projectId, false)
                .ItemsById
                .TryGetValue(costEstimateId, out IUpdatableCostEstimate updatableCostEstimate))
            {
                return null;
            }

            return updatableCostEstimate;
        }

        public IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(
            Guid projectId, bool doNotCache = false)
        {
            return _costEstimateAggregateRepository
                .GetForRead(projectId, doNotCache)
                .ItemsById;
        }

        public IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(
            Guid projectId, ISet<Guid> specificCostEstimateIds, bool doNotCache = false)
        {
            // Filters into a new dictionary. Requested ids the project lacks are ignored, so an
            // empty set yields an empty result.
            return GetCostEstimatesById(projectId, doNotCache)
                .Where(kvp => specificCostEstimateIds.Contains(kvp.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => v.Value);
        }
    }
}
