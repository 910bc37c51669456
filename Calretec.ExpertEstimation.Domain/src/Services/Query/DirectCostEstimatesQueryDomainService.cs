using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	/// <summary>
	/// Service to provide cost estimate queries
	/// </summary>
	public class DirectCostEstimatesQueryDomainService : DomainService, IDirectCostEstimatesQueryDomainService
	{
		private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;

		public DirectCostEstimatesQueryDomainService(IDirectCostEstimateAggregateRepository costEstimateAggregateRepository)
		{
			_costEstimateAggregateRepository = costEstimateAggregateRepository;
		}

		/// <summary>
		/// Get the specificed costEstimate
		/// </summary>
		/// <param name="projectId"></param>
		/// <param name="costEstimateId"></param>
		/// <returns></returns>
		public IUpdatableCostEstimate GetCostEstimate(Guid projectId, Guid costEstimateId)
		{
			var aggregate = _costEstimateAggregateRepository.GetForRead(projectId);
			return aggregate.ItemsById.TryGetValue(costEstimateId, out var costEstimate) ? costEstimate : null;
		}

		/// <summary>
		/// Get all cost estimates for the project, indexed by id
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId, bool doNotCache = false)
		{
			var aggregate = _costEstimateAggregateRepository.GetForRead(projectId, doNotCache);
			return aggregate.ItemsById;
		}

		/// <summary>
		/// Get a specified set of cost estimates for the project, indexed by id
		/// </summary>
		/// <param name="projectId"></param>
		/// <param name="specificCostEstimateIds"></param>
		/// <returns></returns>
		public IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId, ISet<Guid> specificCostEstimateIds, bool doNotCache = false)
		{
			return GetCostEstimatesById(projectId, doNotCache)
				.Where(kvp => specificCostEstimateIds.Contains(kvp.Key))
				.ToDictionaryWithCapacity(k => k.Key, v => v.Value);
		}
	}
}
