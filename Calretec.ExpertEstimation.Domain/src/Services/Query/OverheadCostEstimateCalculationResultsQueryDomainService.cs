/*
 * Looks up calculation results for one project through the aggregate repository's read view, keyed
 * by result id. The single-result lookup and the unfiltered dictionary both come from GetForRead,
 * and the filtered overload is built on the unfiltered one. Only the multi-result overloads pass
 * doNotCache through to GetForRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class OverheadCostEstimateCalculationResultsQueryDomainService : DomainService,
        IOverheadCostEstimateCalculationResultsQueryDomainService
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregate;

        public OverheadCostEstimateCalculationResultsQueryDomainService(
            IOverheadCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregate)
        {
            _costEstimateCalculationResultsAggregate = costEstimateCalculationResultsAggregate;
        }

        /// <summary>
        /// Always passes false for doNotCache. Returns null, rather than throwing, when the
        /// project's results hold no entry for resultId.
        /// </summary>
        public ICostEstimateCalculationResult GetCostEstimateCalculationResult(Guid projectId, Guid resultId)
        {
            if (!_costEstimateCalculationResultsAggregate
                .GetForRead(projectId, false)
                .ItemsById
                .TryGetValue(resultId,
                    out ICostEstimateCalculationResult updatableCostEstimateCalculationResults))
            {
                return null;
            }

            return updatableCostEstimateCalculationResults;
        }

        public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(
            Guid projectId, bool doNotCache = false)
        {
            return _costEstimateCalculationResultsAggregate
                .GetForRead(projectId, doNotCache)
                .ItemsById;
        }

        public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(
            Guid projectId, ISet<Guid> specificResultIds, bool doNotCache = false)
        {
            // Keeps only the entries whose key is in specificResultIds and returns them in a new
            // dictionary. Ids in the set that the project lacks are skipped without error: results
            // {A, B, C} filtered by {B, D} give {B}.
            return GetCostEstimateCalculationResultsById(projectId, doNotCache)
                .Where(kvp => specificResultIds.Contains(kvp.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => v.Value);
        }
    }
}
