/*
 * Converts resources and resource folders into web service DTOs. Most single-resource overloads
 * take a ResourceDtoContext, which GetContext produces from a project id and the same doNotCache
 * flag, so one context can be passed to many ToDto calls.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IResourceDtoDomainService
	{
		WebServices.Resource.ResourceDto[] ToDtosWithResults(IEnumerable<IResource> resources, Guid projectId, bool doNotCache = false);

		/// <summary>
		/// escalationValue defaults to 0, not null, so a null escalation has to be passed
		/// explicitly.
		/// </summary>
		WebServices.Resource.ResourceDto ToDto(Guid projectId, IResource resource, IResourceCalculationResult calculationResult,
			ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false);

		/// <summary>
		/// The overload is chosen by the static type of the argument, so IResource, IBaseResource
		/// and IGroupResource each bind to their own ToDto.
		/// </summary>
		WebServices.Resource.ResourceDto ToDto(Guid projectId, IResource resource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false);

		WebServices.Resource.ResourceDto ToDto(Guid projectId, IBaseResource baseResource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false);

		WebServices.Resource.ResourceDto ToDto(Guid projectId, IGroupResource groupResource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false);

		FolderDto[] ToDtos(Guid projectId, IEnumerable<IResourceFolder> folders);

		FolderDto ToDto(Guid projectId, IResourceFolder folder);

		ResourceDtoContext GetContext(Guid projectId, bool doNotCache = false);
	}
}
