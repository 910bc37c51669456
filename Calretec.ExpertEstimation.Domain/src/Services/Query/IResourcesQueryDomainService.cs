/*
 * Declares resource queries for a project: group resource estimates and line totals, resource
 * lists and lookups, clipboard exports, linked and external project resources, dependencies,
 * folders, templates, take-off references, usages and assignments. Some members take
 * RequestBase-wrapped requests, while most take a project Guid plus lists of ids or names.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Contexts;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IResourcesQueryDomainService
	{
		/// <summary>
		/// This member and GetGroupResourceEstimateLineTotals are the RequestBase-based queries,
		/// apart from GetQuestionDefines further down.
		/// </summary>
		GetGroupResourceCostEstimateResponse
			GetGroupResourceCostEstimate(RequestBase<GetGroupResourceCostEstimateRequest> request);

		GetGroupResourceEstimateLineResultsResponse
			GetGroupResourceEstimateLineTotals(RequestBase<GetGroupResourceEstimateLineResultsRequest> request);

		ResourceDto[] GetAll(Guid projectId);
		ResourceDto[] GetProjectResourcesFromIds(Guid projectId, List<Guid> ids);
		/// <summary>
		/// This member and GetAllLinkedResourcesAsLookups return ResourceDto arrays like GetAll,
		/// described as lookups.
		/// </summary>
		ResourceDto[] GetAllAsLookups(Guid projectId);
		ResourceDto[] GetAllLinkedResourcesAsLookups(Guid projectId);
		/// <summary>
		/// This overload takes a linked project id and resource names, with no password or current
		/// project id.
		/// </summary>
		ResourceScheduleClipboardModel GetResourcesForClipboard(Guid linkedProjectId, List<string> names);

		/// <summary>
		/// This overload takes both the current and linked project ids, a password for the linked
		/// project and resource Guids instead of names.
		/// </summary>
		ResourceScheduleClipboardModel GetResourcesForClipboard(Guid projectId,
		                                                        Guid linkedProjectId,
		                                                        string linkProjectPassword,
		                                                        List<Guid> resourceIds);

		/// <summary>
		/// Reads resources from another project identified by externalProjectId, with a password
		/// supplied by the caller.
		/// </summary>
		ResourceScheduleClipboardModel GetCommonResourcesFromExternalProject(Guid projectId,
		                                                                     Guid externalProjectId,
		                                                                     string password);

		/// <summary>
		/// Despite the parameter name, the list holds Guids.
		/// </summary>
		ResourceWithReferenceDto[] FindDependentGroupResources(Guid projectId, List<Guid> names);
		/// <summary>
		/// Unlike FindDependentGroupResources, this takes resource names as strings.
		/// </summary>
		GroupResourceEstimateModeDto[] GetGroupResourceEstimateModes(Guid projectId, List<string> names);
		FolderDto[] GetAllCategoryFolders(Guid projectId);
		FolderDto[] GetAllLinkedCategoryFoldersAsLookups(Guid projectId);
		List<ResourceTemplateClipboardModel> GetTemplates(Guid projectId, List<Guid> templatesReferenced);

		GetQuestionDefinesForGroupResourceResponse GetQuestionDefines(
			RequestBase<GetQuestionDefinesForGroupResourceRequest> request);

		/// <summary>
		/// Takes a ResourceLookupContext on top of the resource ids.
		/// takeOffSetReferenceResourceDependencies is optional and defaults to null.
		/// </summary>
		List<string> GetTakeOffReferenceNames(Guid projectId,
		                                      HashSet<Guid> resources,
		                                      ResourceLookupContext resourceLookupContext,
		                                      Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies = null);

		/// <summary>
		/// The overload without a lookup context. The dependency dictionary again defaults to null.
		/// </summary>
		List<string> GetTakeOffReferenceNames(Guid projectId,
		                                      HashSet<Guid> resourceIds,
		                                      Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies = null);

		/// <summary>
		/// Returns one usages DTO covering all the requested resource ids.
		/// </summary>
		ResourceUsagesDto GetResourceUsageByResourceId(Guid projectId, List<Guid> resourceIds);
		ProjectOtherResourceTypeLabelDto[] GetOtherTitleForLinkedProjects(Guid projectId);
		ResourceAssignmentResultDto[] GetResourceAssignments(Guid projectId);
	}
}
