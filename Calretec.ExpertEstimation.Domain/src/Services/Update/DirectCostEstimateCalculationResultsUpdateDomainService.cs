/*
 * Reads, with GetForWrite and the UnitOfWork inherited from DomainServiceThatWritesAggregates, a
 * project's cost estimate calculation results and keeps only the requested estimates, keyed by
 * estimate id.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
#region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
    using Calretec.ExpertEstimation.Domain.Interfaces;
#endregion
    public class DirectCostEstimateCalculationResultsUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostEstimateCalculationResultsUpdateDomainService
    {
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregateRepository;

        public DirectCostEstimateCalculationResultsUpdateDomainService(IUnitOfWork unitOfWork, IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregateRepository)
            : base(unitOfWork)
            {
            this._costEstimateCalculationResultsAggregateRepository = costEstimateCalculationResultsAggregateRepository;
        }
        public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultssByIdForUpdating(Guid projectId, ISet<Guid> estimateIds)
        {
            // The whole project aggregate is fetched and filtered in memory. Ids with no result
            // are left out of the dictionary, and an empty set gives an empty dictionary. For
            // example, asking for {A, B} when only A has a result returns one entry.
            return this._costEstimateCalculationResultsAggregateRepository.GetForWrite(projectId, this.UnitOfWork).ItemsById.Where(kvp => estimateIds.Contains(kvp.Key)).ToDictionaryWithCapacity(k => k.Key, v=> v.Value);
        }
    }
}
