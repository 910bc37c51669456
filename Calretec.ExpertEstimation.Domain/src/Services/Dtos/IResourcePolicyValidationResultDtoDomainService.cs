/*
 * Converts a sequence of resource policy validation results into a sequence of web service
 * ResourcePolicyValidationResultDto.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IResourcePolicyValidationResultDtoDomainService
	{
		IEnumerable<WebServices.Resource.ResourcePolicyValidationResultDto> ToDtos(IEnumerable<IResourcePolicyValidationResult> policyResults);
	}
}
