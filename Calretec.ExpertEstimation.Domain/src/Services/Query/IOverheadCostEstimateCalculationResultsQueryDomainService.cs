/*
 * Declares lookups of overhead cost estimate calculation results, by single result id or as a
 * dictionary keyed by result Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IOverheadCostEstimateCalculationResultsQueryDomainService
	{
		ICostEstimateCalculationResult GetCostEstimateCalculationResult(Guid projectId, Guid resultId);
		/// <summary>
		/// doNotCache is optional and false unless passed.
		/// </summary>
		IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId, bool doNotCache = false);

		/// <summary>
		/// Same as the overload above, but limited to the ids in specificResultIds. Passing the set
		/// and omitting doNotCache still leaves it false.
		/// </summary>
		IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultsById(Guid projectId,
		                                                                                        ISet<Guid>
			                                                                                        specificResultIds,
		                                                                                        bool doNotCache = false);
	}
}
