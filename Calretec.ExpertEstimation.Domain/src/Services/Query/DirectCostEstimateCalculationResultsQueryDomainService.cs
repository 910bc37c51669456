using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	/// <summary>
	/// Service to provide cost estimate calculation result queries
	/// </summary>
	public class DirectCostEstimateCalculationResultsQueryDomainService : DomainService, IDirectCostEstimateCalculationResultsQueryDomainService
	{
		private readonly IDirectCostEstimateCalculationResultsAggregateRepository _costEstimateCalculationResultsAggregate;

		public DirectCostEstimateCalculationResultsQueryDomainService(IDirectCostEstimateCalculationResultsAggregateRepository costEstimateCalculationResultsAggregate)
		{
			_costEstimateCalculationResultsAggregate = costEstimateCalculationResultsAggregate;
		}

		/// <summary>
		/// Get the (cached) calculation result for the specified resultId
		/// </summary>
		/// <param name="projectId"></param>
		/// <param name="resultId"></param>
		/// <returns></returns>
		public ICostEstimateCalculationResult GetCostEstimateCalculationResult(Guid projectId, Guid resultId)
		{
			var aggregate = _costEstimateCalculationResultsAggregate.GetForRead(projectId);
			return aggregate.ItemsById.TryGetValue(resultId, out var calculationResult) ? calculationResult : null;
		}

		/// <summary>
		/// Get the (cached) Cost estimate calculation results indexed by id
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId, bool doNotCache = false)
		{
			var aggregate = _costEstimateCalculationResultsAggregate.GetForRead(projectId, doNotCache);
			return aggregate.ItemsById;
		}

		/// <summary>
		/// Get the calculation results for the specified resultIds
		/// </summary>
		/// <param name="projectId"></param>
		/// <param name="specificResultIds"></param>
		/// <returns></returns>
		public IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId, ISet<Guid> specificResultIds, bool doNotCache = false)
		{
			return GetCostEstimateCalculationResultsById(projectId, doNotCache)
				.Where(kvp => specificResultIds.Contains(kvp.Key))
				.ToDictionaryWithCapacity(k => k.Key, v => v.Value);
		}
	}
}
