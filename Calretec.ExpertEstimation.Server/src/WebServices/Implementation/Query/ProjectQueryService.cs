/*
 * Answers queries about the project selected in the current context: lock ids, estimated costs,
 * margins, properties, policies, messages, workflow, dependants, resource sell rates, scheduled
 * calculations, totals, linked projects and project names. Each method forwards to one injected
 * domain service, repository or task wrapper, usually wrapping the request with the context in a
 * RequestBase. Several methods overwrite request.ProjectId with the context's project id before
 * forwarding, so the id a client sends for those calls is discarded. ProjectsHaveDependants is the
 * only method with its own logic, running one dependency check per distinct requested project id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.Features;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ProjectQueryService : IProjectQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IMarginQueryDomainService _marginQueryDomainService;
        private readonly IProjectWorkflowDomainService _projectWorkflowDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IEstimatedCostsQueryDomainService _estimatedCostsQueryDomainService;
        private readonly IProjectRegisteredTask _projectRegisteredTask;
        private readonly IProjectQueryDomainService _projectQueryDomainService;
        private readonly ICalculationDomainService _calculationDomainService;

        public ProjectQueryService(ICurrentContext currentContext, IProjectPropertiesDomainService projectPropertiesDomainService, IMarginQueryDomainService marginQueryDomainService, IProjectWorkflowDomainService projectWorkflowDomainService, IResourceScheduleRepository resourceScheduleRepository, IProjectMessagesQueryDomainService projectMessagesQueryDomainService, IEstimatedCostsQueryDomainService estimatedCostsQueryDomainService, IProjectRegisteredTask projectRegisteredTask, IProjectQueryDomainService projectQueryDomainService, ICalculationDomainService calculationDomainService)
        {
            _currentContext = currentContext;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _marginQueryDomainService = marginQueryDomainService;
            _projectWorkflowDomainService = projectWorkflowDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _estimatedCostsQueryDomainService = estimatedCostsQueryDomainService;
            _projectRegisteredTask = projectRegisteredTask;
            _projectQueryDomainService = projectQueryDomainService;
            _calculationDomainService = calculationDomainService;
        }

        public GetProjectLockIdResponse GetProjectLockId(GetProjectLockIdRequest request)
        {
            // Both lock-id queries pass the request and context together and leave the choice of
            // project to the domain service.
            return _projectQueryDomainService.GetProjectLockId(new RequestBase<GetProjectLockIdRequest>(request, _currentContext));
        }

        public GetProjectSummaryLockIdResponse GetProjectSummaryLockId(GetProjectSummaryLockIdRequest request)
        {
            return _projectQueryDomainService.GetProjectSummaryLockId(new RequestBase<GetProjectSummaryLockIdRequest>(request, _currentContext));
        }

        public GetEstimatedCostsResponse GetEstimatedCosts(GetEstimatedCostsRequest request)
        {
            // This mutates the caller's request object before it is wrapped, so the domain service
            // sees the context's project id both in the request and in the context.
            request.ProjectId = _currentContext.ProjectId;
            return _estimatedCostsQueryDomainService.GetProjectCosts(new RequestBase<GetEstimatedCostsRequest>(request, _currentContext));
        }

        public GetProjectMarginsResponse GetProjectMargins(GetProjectMarginsRequest request)
        {
            // The same overwrite as in GetEstimatedCosts: margins are always read for the
            // context's project.
            request.ProjectId = _currentContext.ProjectId;
            return _marginQueryDomainService.GetProjectMargins(new RequestBase<GetProjectMarginsRequest>(request, _currentContext));
        }

        public GetProjectPropertiesResponse GetProjectProperties(GetProjectPropertiesRequest request)
        {
            // Only the context's project id is passed; nothing from the request is used.
            return _projectPropertiesDomainService.GetAllProjectProperties(_currentContext.ProjectId);
        }

        public GetProjectPoliciesResponse GetProjectPolicies(GetProjectPoliciesRequest request)
        {
            // Policies are likewise forced onto the context's project before the call.
            request.ProjectId = _currentContext.ProjectId;
            return _projectPropertiesDomainService.GetProjectPolicies(new RequestBase<GetProjectPoliciesRequest>(request, _currentContext));
        }

        public GetProjectMessagesResponse GetProjectMessages(GetProjectMessagesRequest request)
        {
            // Messages are fetched by the context's project id alone, while the count below
            // receives the full request with the context.
            return _projectMessagesQueryDomainService.GetProjectMessageDtos(_currentContext.ProjectId);
        }

        public GetProjectMessagesCountResponse GetProjectMessageCount(GetProjectMessagesCountRequest request)
        {
            return _projectMessagesQueryDomainService.GetProjectMessagesCountDto(new RequestBase<GetProjectMessagesCountRequest>(request, _currentContext));
        }

        public GetWorkflowInfoResponse GetWorkflowInfo(GetWorkflowInfoRequest request)
        {
            return _projectWorkflowDomainService.GetWorkflowInfo(new RequestBase<GetWorkflowInfoRequest>(request, _currentContext));
        }

        public ProjectWithDependantResponse ProjectsHaveDependants(GetProjectHaveDependantsRequest request)
        {
            // Maps each requested project id to whether other projects depend on it; an empty id
            // list yields an empty map.
            Dictionary<Guid, bool> dependantsByProjectId = new Dictionary<Guid, bool>();

            // Repeated ids are checked only once, because the ContainsKey guard skips them, which
            // also keeps Add from throwing on a second occurrence. For ids [A, B, A], two checks
            // run and the map holds A and B.
            foreach (var projectId in request.ProjectIds)
                if (!dependantsByProjectId.ContainsKey(projectId))
                {
                    var pid = projectId;
                    // The dependency query runs inside the registered-task wrapper keyed by the
                    // same project id, and its boolean result is stored as the entry's value.
                    bool hasDependant = _projectRegisteredTask.ExecuteRegisteredTask(() => _projectQueryDomainService.ProjectsDependOnThisProject(pid), projectId);
                    dependantsByProjectId.Add(projectId, hasDependant);
                }

            return new ProjectWithDependantResponse()
            {
                HasDependantsByProjectId = dependantsByProjectId,
            };
        }

        public DoAllResourcesHaveSellRatesResponse DoAllResourcesHaveSellRates(DoAllResourcesHaveSellRatesRequest request)
        {
            // The resource schedule of the context's project is loaded through the repository, and
            // the sell-rate check itself is done by the schedule's own DoAllResourcesHaveSellRates
            // method.
            return new DoAllResourcesHaveSellRatesResponse { Result = _resourceScheduleRepository.GetForRead(_currentContext.ProjectId, false).DoAllResourcesHaveSellRates() };
        }

        public GetScheduledCalculationTypesResponse GetScheduledCalculationTypes(GetScheduledCalculationTypesRequest request)
        {
            // The scheduled calculation types are materialised into a list for the response.
            return new GetScheduledCalculationTypesResponse { ScheduledCalculationTypes = _calculationDomainService.GetScheduledCalculationTypes(_currentContext.ProjectId).ToList() };
        }

        public HasScheduledCalculationResponse HasScheduledCalculation(HasScheduledCalculationsRequest request)
        {
            // Unlike most methods here, the raw request is passed alongside the project id instead
            // of being wrapped in a RequestBase.
            return _calculationDomainService.HasScheduledCalculation(_currentContext.ProjectId, request);
        }

        public GetProjectTotalResponse GetProjectTotal(GetProjectTotalRequest request)
        {
            return _projectQueryDomainService.GetProjectTotal(new RequestBase<GetProjectTotalRequest>(request, _currentContext));
        }

        public HaveProjectResourcesBeenCalculatedResponse HaveProjectResourcesBeenCalculated(HaveProjectResourcesBeenCalculatedRequest request)
        {
            return _projectQueryDomainService.HaveProjectResourcesBeenCalculated(new RequestBase<HaveProjectResourcesBeenCalculatedRequest>(request, _currentContext));
        }

        public GetLinkedProjectsResponse GetLinkedProjects(GetLinkedProjectsRequest request)
        {
            // Linked-project data comes from the properties domain service, not the project query
            // domain service.
            return _projectPropertiesDomainService.GetLinkedProjectProperties(new RequestBase<GetLinkedProjectsRequest>(request, _currentContext));
        }

        public GetProjectNamesByIdResponse GetProjectNamesById(GetProjectNamesByIdRequest request)
        {
            return _projectQueryDomainService.GetProjectNamesById(new RequestBase<GetProjectNamesByIdRequest>(request, _currentContext));
        }
    }
}
