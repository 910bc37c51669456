/*
 * Implements the project command contract by turning each request into a call on a domain service
 * or the project repository, run through ExecuteWork from the base class. Most operations act on
 * the project of the caller's current context. Project calculation and linked-project calculation
 * take their project ID from the request instead, and external resource calculation uses an
 * external project ID from the request. Setting or removing project protection is first checked
 * against the other clients connected to the project. Setting the lock flag first reads the
 * project's current locks from the lock manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Locks.Query;
using Calretec.ExpertEstimation.Server.Properties;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ProjectCommandService : CommandServiceBase, IProjectCommandService
    {
        /// <summary>
        /// Supplies the project ID, and in two places the client ID, of the calling session; it is
        /// read on each call rather than copied in the constructor.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IMarginUpdateDomainService _marginUpdateDomainService;
        private readonly IProjectManagementDomainService _projectManagementDomainService;
        private readonly ICalculationDomainService _calculationDomainService;
        /// <summary>
        /// Used only to find which other clients have the current project open before a protection
        /// change.
        /// </summary>
        private readonly IConnectedClientManager _connectedClientManager;

        /// <summary>
        /// lockManager is handed to the base class and read back through LockManager in
        /// SetProjectLocked.
        /// </summary>
        public ProjectCommandService(Func<IUnitOfWork> unitOfWorkFactory, ICurrentContext currentContext, IProjectRepository projectRepository,
            IProjectPropertiesDomainService projectPropertiesDomainService, IMarginUpdateDomainService marginUpdateDomainService, IProjectManagementDomainService projectManagementDomainService, ICalculationDomainService calculationDomainService, 
            IConnectedClientManager connectedClientManager, ILockManager lockManager)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _projectRepository = projectRepository;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _marginUpdateDomainService = marginUpdateDomainService;
            _projectManagementDomainService = projectManagementDomainService;
            _calculationDomainService = calculationDomainService;

            _connectedClientManager = connectedClientManager;
        }

        public UpdateProjectDetailsResponse UpdateProjectDetails(UpdateProjectDetailsRequest request)
        {
            // This is the only domain call here that also receives the caller's client ID
            // alongside the project ID.
            return ExecuteWork(() => 
                _projectPropertiesDomainService.UpdateProjectDetails(_currentContext.ProjectId, _currentContext.ClientId, request.ProjectProperties));
        }

        public UpdateLinkProjectDetailsResponse UpdateLinkProjectDetails (UpdateLinkProjectDetailsRequest request)
        {
            return ExecuteWork(() =>
                _projectPropertiesDomainService.UpdateLinkProjectDetails(_currentContext.ProjectId, request.LinkProjectDetails));
        }

        public SetProjectProtectionResponse SetProjectProtection (SetProjectProtectionRequest request)
        {
            // The connected-client check runs before ExecuteWork, so a rejected request returns
            // the prepared response without calling the domain service.
            if (!CanModifyProjectProtection<SetProjectProtectionResponse> (out SetProjectProtectionResponse response))
                return response;

            // Both the new and the previous payloads are decoded with FromTransportPayload and
            // passed on together with the current and previous read-only flags and the two update
            // flags.
            return ExecuteWork (() =>
                _projectPropertiesDomainService.SetProjectPassword (_currentContext.ProjectId, request.Data.FromTransportPayload (), request.PreviousData.FromTransportPayload (), request.AllowReadOnlyAccess, request.PreviousAllowReadOnlyAccess, request.UpdatePassword, request.UpdateAccess));
        }

        public RemoveProjectProtectionResponse RemoveProjectProtection (RemoveProjectProtectionRequest request)
        {
            if (!CanModifyProjectProtection<RemoveProjectProtectionResponse> (out RemoveProjectProtectionResponse response))
                return response;

            // Only the current payload is decoded; no previous values or flags are passed to
            // remove protection.
            return ExecuteWork (() =>
                _projectPropertiesDomainService.RemoveProjectPassword (_currentContext.ProjectId, request.Data.FromTransportPayload ()));
        }

        /// <summary>
        /// Returns true when no other client has the current project open; otherwise fills response
        /// with a new T whose rejection reasons name the other users, and returns false.
        /// </summary>
        private bool CanModifyProjectProtection<T> (out T response)
            where T : ISaveResponse, new()
        {
            // An out parameter must be assigned on every path; on success response stays
            // default(T), and both callers ignore it.
            response = default (T);

            // Clients are excluded by ID, not by user name, so only the caller's own session is
            // dropped and another session under the same user name still counts. Example: client 1
            // (the caller), client 2 for user u2 and client 3 for user u3 give [u2, u3].
            var otherClients = _connectedClientManager.GetAllClientsForProject (_currentContext.ProjectId).Where (i => i.Id != _currentContext.ClientId).Select (i => i.UserName).ToArray ();

            if (otherClients.Any ())
            {
                // The names are joined with newlines, e.g. u2\nu3, and formatted into the resource
                // message, giving a reason list with one entry.
                response = new T
                    {
                        ReasonsWhySaveWasRejected = new List<string>
                        {
                            Resources.CannotModifyProjectPasswordWhileOtherClientsConnectedFormattedErrorMessage.FormatWith(string.Join ("\n", otherClients))
                        }
                    };

                return false;
            }

            return true;
        }

        public UpdateProjectMarginsResponse UpdateProjectMargins(UpdateProjectMarginsRequest request)
        {
            return ExecuteWork(() =>
                _marginUpdateDomainService.UpdateProjectMargins(_currentContext.ProjectId, request.Margins));
        }

        public EnsureProjectAggregatesExistResponse EnsureProjectAggregatesExist(EnsureProjectAggregatesExistRequest request)
        {
            return ExecuteWork(() =>
                _projectRepository.EnsureProjectAggregatesExist(_currentContext.ProjectId));
        }

        public CalculateProjectResponse CalculateProject(CalculateProjectRequest request)
        {
            // Force selects ForceCalculateProject instead of CalculateProject; the project ID
            // comes from the request, not the current context, so it may differ from the session's
            // project.
            if (request.Force)
                return ExecuteWork(() =>
                    _projectManagementDomainService.ForceCalculateProject(request.ProjectId));

            return ExecuteWork(() =>
                _projectManagementDomainService.CalculateProject(request.ProjectId));
        }

        public CalculateLinkedProjectsResponse CalculateLinkedProjects(CalculateLinkedProjectsRequest request)
        {
            return ExecuteWork(() =>
                _projectManagementDomainService.CalculateLinkedProjects(request.ProjectId));
        }

        public InvokeCalculationResponse InvokeCalculation(InvokeCalculationRequest request)
        {
            // ToArray copies the requested IDs into an array before the domain call.
            return ExecuteWork(() =>
                _calculationDomainService.InvokeCalculation(_currentContext.ProjectId, request.CalculationType, request.IdsToCalculate.ToArray()));
        }

        public InvokeCalculationsResponse InvokeCalculations(InvokeCalculationsRequest request)
        {
            return ExecuteWork(() =>
                _calculationDomainService.InvokeCalculations(_currentContext.ProjectId, request.Calculations.ToArray()));
        }

        public SetProjectLockedResponse SetProjectLocked(SetProjectLockedRequest request)
        {
            // The locks are fetched before ExecuteWork runs and are passed to the domain service
            // together with the requested flag.
            var projectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId);
            return ExecuteWork(() =>
                _projectPropertiesDomainService.SetProjectLocked(_currentContext.ProjectId, request.IsLocked, projectLocks));
        }

        public CalculateExternalProjectResourcesResponse CalculateExternalProjectResources(CalculateExternalProjectResourcesRequest request)
        {
            // Uses the external project ID from the request rather than the current project.
            return ExecuteWork(() =>
                _calculationDomainService.CalculateExternalProjectResources(request.ExternalProjectId));
        }

        public ValidateAllLinkedProjectsResponse ValidateAllLinkedProjects(ValidateAllLinkedProjectsRequest request)
        {
            return ExecuteWork(() =>
                _projectPropertiesDomainService.ValidateAllLinkedProjects(_currentContext.ProjectId));
        }
        
        public CreateUserDefinedColumnResponse CreateResourceUserDefinedColumn(CreateUserDefinedColumnRequest request)
        {
            return ExecuteWork(() => 
            {
                // The domain service returns the new column's ID, which is wrapped in the
                // response; the cost-schedule variant below has the same shape.
                var id = _projectPropertiesDomainService.CreateResourceUserDefinedColumn(_currentContext.ProjectId, request.UserDefinedColumn);
                return new CreateUserDefinedColumnResponse
                {
                    Id = id
                };
            });
        }

        public CreateUserDefinedColumnResponse CreateCostScheduleUserDefinedColumn(CreateUserDefinedColumnRequest request)
        {
            return ExecuteWork(() => 
            {
                var id = _projectPropertiesDomainService.CreateCostScheduleUserDefinedColumn(_currentContext.ProjectId, request.UserDefinedColumn);
                return new CreateUserDefinedColumnResponse
                {
                    Id = id
                };
            });
        }
    }
}
