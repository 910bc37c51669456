/*
 * Answers read-only queries about the project bound to the current request context: link-project
 * validity, calculation status, project information, connected clients, current locks and the
 * project note lock id. Each method takes the project id from ICurrentContext rather than from its
 * request, forwards to one injected service or manager, and wraps the result in a response DTO.
 * GetInvalidLinkProjects is the only method that reads anything from its request, decoding
 * client-supplied project names before the link check. The constructor only stores the injected
 * dependencies, so each method depends solely on the context's state at call time.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public partial class ProjectInformationQueryService : IProjectInformationQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;
        private readonly IProjectNoteQueryDomainService _projectNoteQueryDomainService;
        private readonly ILinkProjectAccessCheckerDomainService _linkProjectAccessCheckerDomainService;

        /// <summary>
        /// The constructor checks none of its arguments, so a null dependency shows up only when a
        /// method that uses it runs.
        /// </summary>
        public ProjectInformationQueryService(ICurrentContext currentContext, IConnectedClientManager connectedClientManager, ILockManager lockManager, IProjectInformationQueryDomainService projectInformationQueryDomainService, IProjectNoteQueryDomainService projectNoteQueryDomainService, Domain.Interfaces.ICalculationScheduler calculationScheduler, ILinkProjectAccessCheckerDomainService linkProjectAccessCheckerDomainService)
        {
            _currentContext = currentContext;
            _projectInformationQueryDomainService = projectInformationQueryDomainService;
            _projectNoteQueryDomainService = projectNoteQueryDomainService;
            _calculationScheduler = calculationScheduler;
            _linkProjectAccessCheckerDomainService = linkProjectAccessCheckerDomainService;
            _connectedClientManager = connectedClientManager;
            _lockManager = lockManager;
        }

        public GetLinkProjectsRequiringRevalidationResponse GetLinkProjectsRequiringRevalidation(GetLinkProjectsRequiringRevalidationRequest request)
        {
            // No project-name dictionary is passed here (null), unlike GetInvalidLinkProjects, so
            // the checker gets only the context's project id.
            return new GetLinkProjectsRequiringRevalidationResponse
            {
                ProjectIds = _linkProjectAccessCheckerDomainService.GetInvalidLinkedProjectIds(_currentContext.ProjectId, null)
            };
        }

        public GetInvalidLinkProjectsResponse GetInvalidLinkProjects(GetInvalidLinkProjectsRequest request)
        {
            // Each entry keeps its key and has its value decoded with
            // FromTransportPayloadOrDefault; ToDictionary throws on a repeated key, and a null
            // LinkProjectDetails or Projects fails before the checker is reached.
            var projectNamesDictionary = request.LinkProjectDetails.Projects.ToDictionary(i => i.Key, i => i.Value.FromTransportPayloadOrDefault());
            return new GetInvalidLinkProjectsResponse
            {
                ProjectIds = _linkProjectAccessCheckerDomainService.GetInvalidLinkedProjectIds(_currentContext.ProjectId, projectNamesDictionary)
            };
        }

        public GetCurrentCalculationStatusResponse GetCurrentCalculationStatus(GetCurrentCalculationStatusRequest request)
        {
            // The status comes from the calculation scheduler and is keyed only by the context's
            // project id.
            return new GetCurrentCalculationStatusResponse
            {
                ProjectCalculationStatus = _calculationScheduler.GetCalculationStatus(_currentContext.ProjectId)
            };
        }

        public GetProjectInformationResponse GetProjectInformation(GetProjectInformationRequest request)
        {
            var projectInfo = _projectInformationQueryDomainService.GetProjectInformation(_currentContext.ProjectId);
            return new GetProjectInformationResponse
            {
                ProjectInformation = projectInfo
            };
        }

        public GetConnectedClientsResponse GetConnectedClients(GetConnectedClientsRequest request)
        {
            // Each connected client is reduced to a ConnectedClientDto holding only Id, Machine
            // and UserName, and ToList materialises the projection so the response holds a fixed
            // list rather than a lazy query over the manager's clients.
            return new GetConnectedClientsResponse
            {
                ConnectedClients = _connectedClientManager.GetAllClientsForProject(_currentContext.ProjectId).Select(c => new ConnectedClientDto
                {
                    Id = c.Id,
                    Machine = c.Machine,
                    UserName = c.UserName
                }).ToList()
            };
        }

        public GetCurrentLocksResponse GetCurrentLocks(GetCurrentLocksRequest request)
        {
            // When the context has no project id, Locks is null rather than an empty list, so
            // callers must handle null; otherwise the project's locks are copied into a list.
            return new GetCurrentLocksResponse
            {
                Locks = _currentContext.HasProjectId ? _lockManager.GetLocksForProject(_currentContext.ProjectId).ToList() : null
            };
        }

        public GetProjectNoteLockIdResponse GetProjectNoteLockId(GetProjectNoteLockIdRequest request)
        {
            // The note lock id is resolved by the note query domain service for the context's
            // project.
            return new GetProjectNoteLockIdResponse
            {
                LockId = _projectNoteQueryDomainService.GetProjectNoteLockId(_currentContext.ProjectId)
            };
        }
    }
}
