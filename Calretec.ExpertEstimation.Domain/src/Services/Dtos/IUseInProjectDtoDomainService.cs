/*
 * Builds use-in-project DTOs for resources and matrix items from an id or identifier and a
 * calculated rate. The input is either estimated costs or a use-in-project amount that is already
 * known.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IUseInProjectDtoDomainService
	{
		/// <summary>
		/// escalationValue defaults to 0, so a null escalation has to be passed explicitly.
		/// </summary>
		ResourceUseInProjectDto ToDto(Guid projectId, Guid resourceId, decimal? calculatedRate, EstimatedCosts estimatedCosts,
			IDictionary<Guid, IResourceCalculationResult> resourceResultsById, decimal? escalationValue = 0, bool doNotCache = false);

		/// <summary>
		/// Takes the use-in-project value directly instead of estimated costs.
		/// </summary>
		ResourceUseInProjectDto ToDto(Guid projectId, Guid resourceId, decimal? calculatedRate, decimal? useInProject,
			IDictionary<Guid, IResourceCalculationResult> resourceResultsById, decimal? escalationValue = 0, bool doNotCache = false);

		MatrixItemUseInProjectDto ToDto(Guid projectId, MatrixItemIdentifier identifier, decimal? calculatedRate, EstimatedCosts estimatedCosts, bool doNotCache = false);
	}
}
