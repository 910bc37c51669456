/*
 * Serves read-only resource queries for the project held in the current context: schedules,
 * lookups, folders, clipboard models, conflicts, usages and assignments. Every method works within
 * the context's ProjectId. Most pass that id, with any request values, to one domain service and
 * wrap the result, usually made into a list with ToList, in the matching response. Lookups and
 * folders merge the project's own items with those from linked projects. The two clipboard reads
 * that reach into another project go through the registered task runner, keyed by that project's
 * id. GetSingleResource reuses GetResourceLookups instead of a domain call of its own.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Server.Features;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ResourceQueryService : IResourceQueryService
    {
        /// <summary>
        /// Source of ProjectId, read on every call rather than copied into a field, so each request
        /// is scoped to the project the context holds at that moment.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
        private readonly IResourceConflictDomainService _resourceConflictDomainService;
        private readonly IResourceTemplateConflictDomainService _templateConflictDomainService;
        /// <summary>
        /// Receives a delegate plus another project's id and returns the delegate's model; used
        /// only by the linked and external clipboard reads.
        /// </summary>
        private readonly IProjectRegisteredTask _projectRegisteredTask;

        public ResourceQueryService(ICurrentContext currentContext, IResourcesQueryDomainService resourcesQueryDomainService,
            IResourceConflictDomainService resourceConflictDomainService,
            IResourceTemplateConflictDomainService templateConflictDomainService,
            IProjectRegisteredTask projectRegisteredTask)
        {
            _currentContext = currentContext;
            _resourcesQueryDomainService = resourcesQueryDomainService;
            _resourceConflictDomainService = resourceConflictDomainService;
            _templateConflictDomainService = templateConflictDomainService;
            _projectRegisteredTask = projectRegisteredTask;
        }

        public GetResourceScheduleResponse GetResourceSchedule(GetResourceScheduleRequest request)
        {
            // Wraps the full project resource list in a schedule DTO; ToList forces the query so
            // the DTO holds a materialised list.
            return new GetResourceScheduleResponse
            {
                ResourceSchedule = new ResourceScheduleDto 
                    { Resources = _resourcesQueryDomainService.GetAll(_currentContext.ProjectId).ToList() }
            };
        }

        public GetResourceLookupsResponse GetResourceLookups(GetResourceLookupsRequest request)
        {
            // Union merges own and linked lookups and drops entries that the lookup type's default
            // equality treats as equal, so a resource in both lists appears once only if that
            // equality matches them.
            return new GetResourceLookupsResponse
            {
                Resources = _resourcesQueryDomainService.GetAllAsLookups(_currentContext.ProjectId)
                    .Union(_resourcesQueryDomainService.GetAllLinkedResourcesAsLookups(_currentContext.ProjectId)).ToList()
            };
        }

        public GetSingleResourceResponse GetSingleResource(GetSingleResourceRequest request)
        {
            var response = new GetSingleResourceResponse();

            // Searches the merged list, so a resource from a linked project can be found too;
            // FirstOrDefault gives the first match by Id, or null when none matches.
            var resource = GetResourceLookups(new GetResourceLookupsRequest()).Resources
                .FirstOrDefault(r => r.Id == request.ResourceId);

            response.Resource = resource;

            // A missing resource does not throw: the response goes back with a null Resource and
            // one error message that carries a fresh Guid and the requested id.
            if (resource == null)
                response.ErrorMessages.Add(new Dtos.ResponseMessage(Guid.NewGuid(), $"No resource was found with Id: {request.ResourceId}"));

            return response;
        }

        public GetResourceLookupsFromLinkedProjectsResponse GetResourceLookupsFromLinkedProjects(GetResourceLookupsFromLinkedProjectsRequest request)
        {
            return new GetResourceLookupsFromLinkedProjectsResponse
            {
                Resources = _resourcesQueryDomainService.GetAllLinkedResourcesAsLookups(_currentContext.ProjectId).ToList()
            };
        }

        public GetResourceConflictsResponse GetResourceConflicts(GetResourceConflictsRequest request)
        {
            // Conflicts are computed from the clipboard models the client sends, checked against
            // the current project; the template variant below does the same for template clipboard
            // models with its own domain service.
            return new GetResourceConflictsResponse 
            { 
                ResourceConflicts = _resourceConflictDomainService.DetermineConflicts(
                    _currentContext.ProjectId, request.ResourceClipboardModels).ToList() 
            };
        }

        public GetResourceTemplateConflictsResponse GetResourceTemplateConflicts(GetResourceTemplateConflictsRequest request)
        {
            return new GetResourceTemplateConflictsResponse
            {
                ResourceTemplateConflicts = _templateConflictDomainService.DetermineConflicts(
                    _currentContext.ProjectId, request.ResourceTemplateClipboardModels).ToList()
            };
        }

        public GetResourcesForClipboardResponse GetResourcesForClipboard(GetResourcesForClipboardRequest request)
        {
            return new GetResourcesForClipboardResponse
            {
                ResourceClipboardModel = _resourcesQueryDomainService.GetResourcesForClipboard(_currentContext.ProjectId, request.ResourceNames)
            };
        }

        public GetLinkedResourcesForClipboardResponse GetLinkedResourcesForClipboard(GetLinkedResourcesForClipboardRequest request)
        {
            // The domain query is placed in a lambda and passed to ExecuteRegisteredTask along
            // with the linked project id, so it is not called directly here. The runner's return
            // value becomes the clipboard model, and the request's access payload is converted by
            // FromTransportPayloadOrDefault inside the lambda.
            var model = _projectRegisteredTask.ExecuteRegisteredTask(() =>
                _resourcesQueryDomainService.GetResourcesForClipboard(_currentContext.ProjectId, request.LinkedProjectId,
                    request.AccessPayload.FromTransportPayloadOrDefault(), request.ResourceIds), request.LinkedProjectId);

            return new GetLinkedResourcesForClipboardResponse
            {
                ResourceClipboardModel = model
            };
        }

        public GetCommonResourcesFromExternalProjectResponse GetCommonResourcesFromExternalProject(
            GetCommonResourcesFromExternalProjectRequest request)
        {
            // Same pattern as the linked clipboard read, keyed by ExternalProjectId instead.
            var model = _projectRegisteredTask.ExecuteRegisteredTask(() =>
                _resourcesQueryDomainService.GetCommonResourcesFromExternalProject(_currentContext.ProjectId,
                    request.ExternalProjectId, request.AccessPayload.FromTransportPayloadOrDefault()), request.ExternalProjectId);

            return new GetCommonResourcesFromExternalProjectResponse
            {
                ResourceClipboardModel = model
            };
        }

        public GetResourcesParentNamesResponse GetResourcesParentNames(GetResourcesParentNamesRequest request)
        {
            return new GetResourcesParentNamesResponse
            {
                Resources = _resourcesQueryDomainService.FindDependentGroupResources(_currentContext.ProjectId, request.ResourceIds).ToList()
            };
        }

        public GetGroupResourceEstimateModesResponse GetGroupResourceEstimateModes(GetGroupResourceEstimateModesRequest request)
        {
            return new GetGroupResourceEstimateModesResponse
            {
                GroupResourceEstimateModes = _resourcesQueryDomainService.GetGroupResourceEstimateModes(_currentContext.ProjectId, request.ResourceNames).ToList()
            };
        }

        public GetFoldersResponse GetFolders(GetFoldersRequest request)
        {
            // As with lookups, own category folders and linked folders are combined with Union, so
            // entries equal under the folder type's default equality collapse into one;
            // GetFoldersFromLinkedProjects returns the linked half alone.
            return new GetFoldersResponse
            {
                Folders = _resourcesQueryDomainService.GetAllCategoryFolders(_currentContext.ProjectId)
                    .Union(_resourcesQueryDomainService.GetAllLinkedCategoryFoldersAsLookups(_currentContext.ProjectId)).ToList()
            };
        }

        public GetFoldersFromLinkedProjectsResponse GetFoldersFromLinkedProjects(GetFoldersFromLinkedProjectsRequest request)
        {
            return new GetFoldersFromLinkedProjectsResponse
            {
                Folders = _resourcesQueryDomainService.GetAllLinkedCategoryFoldersAsLookups(_currentContext.ProjectId).ToList()
            };
        }

        public GetTakeOffReferenceNameResponse GetTakeOffReferenceName(GetTakeOffReferenceNameRequest request)
        {
            return new GetTakeOffReferenceNameResponse
            {
                TakeOffReferenceNames = _resourcesQueryDomainService.GetTakeOffReferenceNames(_currentContext.ProjectId, request.ResourceIds.ToHashSet())
            };
        }

        public GetResourceUsageByResourceIdResponse GetResourceUsageByResourceId(GetResourceUsageByResourceIdRequest request)
        {
            return new GetResourceUsageByResourceIdResponse
            {
                ResourceUsages = _resourcesQueryDomainService.GetResourceUsageByResourceId(_currentContext.ProjectId, request.ResourceIds)
            };
        }

        public GetOtherTitleForLinkedProjectsResponse GetOtherTitleForLinkedProjects(GetOtherTitleForLinkedProjectsRequest request)
        {
            return new GetOtherTitleForLinkedProjectsResponse()
            {
                OtherTitleForLinkedProjects = _resourcesQueryDomainService.GetOtherTitleForLinkedProjects(_currentContext.ProjectId).ToList(),
            };
        }

        public GetProjectResourcesFromIdsResponse GetProjectResourcesFromIds(GetProjectResourcesFromIdsRequest request)
        {
            return new GetProjectResourcesFromIdsResponse
            {
                Resources = _resourcesQueryDomainService.GetProjectResourcesFromIds(_currentContext.ProjectId, request.ResourceIds).ToList()
            };
        }

        public GetResourceAssignmentsResponse GetResourceAssignments(GetResourceAssignmentsRequest request)
        {
            return new GetResourceAssignmentsResponse
            {
                ResourceAssignments = _resourcesQueryDomainService.GetResourceAssignments(_currentContext.ProjectId).ToList()
            };
        }
    }
}
