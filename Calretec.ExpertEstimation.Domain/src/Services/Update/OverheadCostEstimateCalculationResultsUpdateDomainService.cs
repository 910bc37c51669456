/*
 * Returns the writable cost estimate calculation results for a chosen set of estimates in a
 * project. The repository's aggregate is loaded for writing through the unit of work, its
 * ItemsById entries are filtered to keys in estimateIds, and the matches go into a new dictionary.
 * Ids that have no result are left out, and an empty set gives an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class
        OverheadCostEstimateCalculationResultsUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostEstimateCalculationResultsUpdateDomainService
    {
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository
            _costEstimateCalculationResultsAggregateRepository;

        public OverheadCostEstimateCalculationResultsUpdateDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostEstimateCalculationResultsAggregateRepository
                costEstimateCalculationResultsAggregateRepository)
            : base(unitOfWork)
        {
            _costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }

        public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultssByIdForUpdating(Guid projectId, ISet<Guid> estimateIds)
        {
            // Filtering walks every entry in the aggregate and checks each key against the set, so
            // the cost follows the aggregate's size, not the number of requested Ids.
            return _costEstimateCalculationResultsAggregateRepository.GetForWrite(projectId, UnitOfWork)
                .ItemsById.Where(kvp => estimateIds.Contains(kvp.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => v.Value);
        }
    }
}
