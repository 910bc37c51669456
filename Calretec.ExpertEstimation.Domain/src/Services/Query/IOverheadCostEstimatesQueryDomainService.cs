/*
 * Declares lookups of overhead cost estimates as IUpdatableCostEstimate, either one by id or a
 * dictionary keyed by estimate Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IOverheadCostEstimatesQueryDomainService
	{
		IUpdatableCostEstimate GetCostEstimate(Guid projectId, Guid costEstimateId);
		IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId, bool doNotCache = false);

		/// <summary>
		/// Restricts the dictionary to specificCostEstimateIds. Like the overload above, doNotCache
		/// defaults to false.
		/// </summary>
		IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesById(Guid projectId,
		                                                               ISet<Guid>
			                                                               specificCostEstimateIds,
		                                                               bool doNotCache = false);
	}
}
