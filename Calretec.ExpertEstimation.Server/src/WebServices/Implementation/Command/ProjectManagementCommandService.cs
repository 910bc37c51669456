/*
 * Serves the project and folder commands of the web service: creating, renaming, moving and
 * deleting folders, creating projects in several ways, importing and exporting projects, deleting
 * projects and rehydrating archived ones. Most methods wrap a single domain-service call in
 * ExecuteWork from the base class, which is built with the unit-of-work factory and lock manager.
 * Before doing any work, some methods check locks through LockManager.AllLocks, connected clients,
 * or the caller's permission to open a base project. The import paths migrate the uploaded byte
 * blocks to the current export model, validate it, and import it, and they turn every failure into
 * a Failed response instead of throwing. Project deletion registers interest in each project that
 * links to a deleted one, and cancels those registrations after the work has returned.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Autofac;
using Microsoft.IO;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.CoinsExport;
using Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.Features;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.Wrappers;
using Serilog;
using Serilog.Events;
using Calretec.ExpertEstimation.Dtos.Locks;

#endregion Using

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class ProjectManagementCommandService : CommandServiceBase, IProjectManagementCommandService
    {
        private readonly ICatsImportModelToExportModelDomainService _catsImportModelToExportModelDomainService;
        private readonly IProjectManagementDomainService _projectManagementDomainService;
        private readonly IImportExportDomainService _importExportDomainService;
        /// <summary>
        /// Supplies the caller's user ID for permission checks and project creation, and the user
        /// name that is stamped on CATS imports.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IExportModelMigrationDomainService _exportModelMigrationDomainService;
        private readonly IJobpacExportDomainService _jobpacExportDomainService;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly IExpertProjectExportDomainService _expertProjectExportDomainService;
        /// <summary>
        /// Used in two ways: it registers and unregisters interest in linked projects while a
        /// deletion runs, and it wraps the Jobpac and expert-project validation and export calls
        /// with the ID of the project concerned.
        /// </summary>
        private readonly IProjectRegisteredTask _projectRegisteredTask;

        /// <summary>
        /// Stores each injected service for later use and hands the unit-of-work factory and lock
        /// manager to CommandServiceBase, which supplies ExecuteWork and LockManager to the methods
        /// below.
        /// </summary>
        public ProjectManagementCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                               IProjectManagementDomainService projectManagementDomainService,
                                               IImportExportDomainService importExportDomainService,
                                               ILockManager lockManager,
                                               IConnectedClientManager connectedClientManager,
                                               IExportModelMigrationDomainService exportModelMigrationDomainService,
                                               ICatsImportModelToExportModelDomainService catsImportModelToExportModelDomainService, ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
                                               IProjectRegisteredTask projectRegisteredTask,
                                               IJobpacExportDomainService jobpacExportDomainService,
                                               IExportToCoinsService exportToCoinsService,
                                               IExpertProjectExportDomainService expertProjectExportDomainService,
                                               IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
                                               IProjectArchivingDomainService projectArchivingDomainService,
                                               IGetCoinsExportOptionsService getCoinsExportOptionService,
                                               IValidateCoinsExportService validateCoinsExportService,
                                               ICurrentContext currentContext)
            : base(unitOfWorkFactory, lockManager)
        {
            _projectManagementDomainService = projectManagementDomainService;
            _importExportDomainService = importExportDomainService;
            _connectedClientManager = connectedClientManager;
            _exportModelMigrationDomainService = exportModelMigrationDomainService;
            _catsImportModelToExportModelDomainService = catsImportModelToExportModelDomainService;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
            _projectRegisteredTask = projectRegisteredTask;
            _jobpacExportDomainService = jobpacExportDomainService;
            _exportToCoinsService = exportToCoinsService;
            _expertProjectExportDomainService = expertProjectExportDomainService;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectArchivingDomainService = projectArchivingDomainService;
            _getCoinsExportOptionService = getCoinsExportOptionService;
            _validateCoinsExportService = validateCoinsExportService;
            _currentContext = currentContext;
        }

        /// <summary>
        /// The whole request is passed to the domain service, which builds the response itself.
        /// </summary>
        public CreateNewFolderResponse CreateNewFolder(CreateNewFolderRequest request)
        {
            return ExecuteWork(() => _projectManagementDomainService.CreateNewProjectFolder(request));
        }

        public UpdateFolderNameResponse UpdateFolderName(UpdateFolderNameRequest request)
        {
            return ExecuteWork(() => _projectManagementDomainService.UpdateFolderName(request.FolderId, request.Name));
        }

        public Calretec.ExpertEstimation.WebServices.Shared.StandardResponse UpdateFolderParent(UpdateFolderParentRequest request)
        {
            return ExecuteWork(() => _projectManagementDomainService.UpdateFolderParent(request.FolderId, request.NewParentFolderId));
        }

        /// <summary>
        /// Refuses to delete a folder while any project under it, at any depth that
        /// GetProjectsUnderFolderNode returns, holds a live lock; otherwise the domain service does
        /// the deletion.
        /// </summary>
        public DeleteFolderResponse DeleteFolder(DeleteFolderRequest request)
        {
            return ExecuteWork(() =>
            {
                // Keyed by project ID; each value carries the lock ID recorded against that
                // project, which the lock filter below compares with.
                var affectedProjects = _projectManagementDomainService.GetProjectsUnderFolderNode(request.FolderId);
                // A lock counts only when both its project ID and its RecordId match the project's
                // recorded LockId. For example, if project A records LockId X, a lock {ProjectId
                // A, RecordId X} blocks the delete, but a lock {ProjectId A, RecordId Y} does not.
                var lockedProjects = LockManager.AllLocks
                    .Where(l => (affectedProjects.ContainsKey(l.ProjectId) && affectedProjects[l.ProjectId].LockId == l.RecordId))
                    .Select(l => affectedProjects[l.ProjectId]).ToArray();
                // One locked project is enough to stop the whole delete, and nothing in the folder
                // is changed.
                if (lockedProjects.Any())
                {
                    return new DeleteFolderResponse()
                    {
                        ErrorMessages = new List<ResponseMessage>()
                        {
                            new ResponseMessage
                            {
                                // The locked project names are listed on a new line after the
                                // message, separated by commas.
                                ErrorMessage = string.Format("Could not delete the folder because the following project(s) are locked :\n{0}",
                                string.Join(",", lockedProjects.Select(p=>p.Name)))
                            }
                        }
                    };
                }
                // This point is reached only when no affected project is locked.
                return _projectManagementDomainService.DeleteFolder(request.FolderId);
            });
        }

        /// <summary>
        /// Moves each listed project into the target folder one by one, so some projects can move
        /// while others fail; all failures are collected into a single response.
        /// </summary>
        public UpdateProjectsUseOfFolderResponse UpdateProjectsUseOfFolder(UpdateProjectsUseOfFolderRequest request)
        {
            return ExecuteWork(() =>
            {
                var result = new UpdateProjectsUseOfFolderResponse();
                foreach (var projectId in request.ProjectIds)
                {
                    Guid? lockId;
                    // A project is skipped only when the request gives a non-null lock ID for it
                    // and a current lock matches both that project and that record. If
                    // ProjectLockIds is null or has no entry for the project, the update goes
                    // ahead without any lock check.
                    if (request.ProjectLockIds != null && request.ProjectLockIds.TryGetValue(projectId, out lockId) &&
                        lockId.HasValue && LockManager.AllLocks.Any(l => l.ProjectId == projectId && l.RecordId == lockId))
                    {
                        result.ErrorMessages.Add(new ResponseMessage()
                        {
                            ErrorMessage = $"Could not perform update on project {projectId} as the project's properties is currently being edited."
                        });
                        // The skip affects only this project; the loop continues with the others.
                        continue;
                    }

                    var localResponse = _projectManagementDomainService.UpdateProjectsUseOfFolder(projectId, request.FolderId);
                    // The response reports a failed update only through its ErrorMessages; if that
                    // list is null, the failure adds nothing to the combined result.
                    if (!localResponse.Success && localResponse.ErrorMessages != null)
                    {
                        result.ErrorMessages.AddRange(localResponse.ErrorMessages);
                    }
                }
                return result;
            });
        }

        /// <summary>
        /// Builds a new project from a save point of an existing project, but only if the caller
        /// may open the source project.
        /// </summary>
        public CreateNewProjectBasedOnSavePointResponse CreateNewProjectBasedOnSavePoint(CreateNewProjectBasedOnSavePointRequest request)
        {
            // The user ID is read once, and the same value is used for both the permission check
            // and the new project's creation.
            var userId = _currentContext.UserId;
            // The permission check runs before ExecuteWork, so a refusal returns straight away
            // without any unit of work.
            var hasPermissionsToOpenBaseProject = _securityConfigurationQueryDomainService.CanOpenProject(userId, request.ProjectId).CanOpenProject;
            if (!hasPermissionsToOpenBaseProject)
            {
                return new CreateNewProjectBasedOnSavePointResponse
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "You do not have permission to open this project." } }
                };
            }

            return ExecuteWork(() =>
            {
                // Returns null on failure and reports the reason through errorMessage;
                // IncludePreviousSavePoints is passed on unchanged.
                var project = _projectManagementDomainService.CreateNewProjectFromSavePoint(request.ProjectId, request.ProjectSavePointId, request.IncludePreviousSavePoints, out var errorMessage, userId);
                if (project != null)
                {
                    return new CreateNewProjectBasedOnSavePointResponse
                    {
                        ProjectId = project.Id
                    };
                }

                // The domain service's error text is passed through as it is.
                return new CreateNewProjectBasedOnSavePointResponse
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = errorMessage } }
                };
            });
        }

        /// <summary>
        /// Same permission gate as the save-point variant, checked against the project named in
        /// ProjectDto.BasedOn; once allowed, creation follows the ordinary new-project path.
        /// </summary>
        public CreateNewProjectBasedOnResponse CreateNewProjectBasedOn(CreateNewProjectBasedOnRequest request)
        {
            var hasPermissionsToOpenBaseProject = _securityConfigurationQueryDomainService.CanOpenProject(_currentContext.UserId, request.ProjectDto.BasedOn.GetValueOrDefault()).CanOpenProject;
            if (!hasPermissionsToOpenBaseProject)
            {
                return new CreateNewProjectBasedOnResponse
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "You do not have permission to open this project." } }
                };
            }

            // Shares CreateNewProjectInternal with CreateNewProject; the only difference is the
            // permission check above.
            return CreateNewProjectInternal<CreateNewProjectBasedOnResponse>(request.ProjectDto);
        }

        /// <summary>
        /// Copies an existing project through the domain service's copy operation rather than the
        /// ordinary creation path, after the same BasedOn permission check.
        /// </summary>
        public CreateProjectAsACopyResponse CreateProjectAsACopy(CreateProjectAsACopyRequest request)
        {
            var hasPermissionsToOpenBaseProject = _securityConfigurationQueryDomainService.CanOpenProject(_currentContext.UserId, request.ProjectDto.BasedOn.GetValueOrDefault()).CanOpenProject;
            if (!hasPermissionsToOpenBaseProject)
            {
                return new CreateProjectAsACopyResponse
                {
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "You do not have permission to open this project." } }
                };
            }

            return ExecuteWork(() =>
            {
                string errorMessage = null;
                // As with the other creation calls, a null project signals failure and
                // errorMessage explains why.
                Project project = _projectManagementDomainService.CreateProjectAsACopy(request.ProjectDto, out errorMessage);

                if (project == null)
                {
                    return new CreateProjectAsACopyResponse
                    {
                        ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = errorMessage } },
                    };
                }

                return new CreateProjectAsACopyResponse
                {
                    ProjectId = project.Id
                };
            });
        }

        /// <summary>
        /// Creates a project with no permission check, because no base project is involved.
        /// </summary>
        public CreateNewProjectResponse CreateNewProject(CreateNewProjectRequest request)
        {
            return CreateNewProjectInternal<CreateNewProjectResponse>(request.ProjectDto);
        }

        /// <summary>
        /// The generic response type lets one body serve both CreateNewProject and
        /// CreateNewProjectBasedOn: the constraint guarantees that ErrorMessages and ProjectId
        /// exist and that the response can be constructed.
        /// </summary>
        private TResponse CreateNewProjectInternal<TResponse>(CreateProjectDto createProjectDto) where TResponse : ProjectCreatedResponseBase, new()
        {
            return ExecuteWork<TResponse>(() =>
            {
                string errorMessage = null;
                // On a null project, the response carries only the error message and no ProjectId.
                var project = _projectManagementDomainService.CreateNewProject(createProjectDto, out errorMessage);
                if (project == null)
                {
                    return new TResponse
                    {
                        ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = errorMessage } }
                    };
                }

                // On success, only ProjectId is set; ErrorMessages is left as the response type's
                // default.
                return new TResponse
                {
                    ProjectId = project.Id,
                };
            });
        }

        /// <summary>
        /// Creates an expert-project project directly through the domain service; unlike the
        /// based-on and copy variants, it makes no permission check.
        /// </summary>
        public CreateNewExpertProjectResponse CreateNewExpertProjectProject(CreateNewExpertProjectProjectRequest request)
        {
            return ExecuteWork(() =>
            {
                string errorMessage = null;
                Project project = _projectManagementDomainService.CreateNewExpertProjectProject(request.ProjectDto, out errorMessage);

                if (project == null)
                {
                    return new CreateNewExpertProjectResponse
                    {
                        ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = errorMessage } },
                    };
                }

                return new CreateNewExpertProjectResponse
                {
                    ProjectId = project.Id,
                };
            });
        }

        /// <summary>
        /// Uses the shared import path with cleanProjectId and rehydrateOnImport both left false.
        /// </summary>
        public ImportProjectResponse ImportProject(ImportProjectRequest request)
        {
            return ImportProjectIntoFolderInternal<ImportProjectResponse>(request.Data, request.FolderId, request.UserId, request.AccessPayLoad);
        }

        /// <summary>
        /// Same import path, but the caller chooses whether the project ID is cleaned during
        /// migration and whether an archived project is rehydrated after import.
        /// </summary>
        public ImportProjectIntoFolderResponse ImportProjectIntoFolder(ImportProjectIntoFolderRequest request)
        {
            return ImportProjectIntoFolderInternal<ImportProjectIntoFolderResponse>(request.Data, request.FolderId, request.UserId, request.AccessPayLoad, request.CleanProjectId, request.RehydrateOnImport);
        }

        /// <summary>
        /// Data arrives as an array of byte blocks, the same shape that ExportProject produces. The
        /// steps run in order: migrate to the current model, validate, import, then rehydrate if
        /// asked. Every outcome, including an exception, is returned as a response with a Status.
        /// </summary>
        private TResponse ImportProjectIntoFolderInternal<TResponse>(byte[][] data,
            Guid? folderId,
            Guid? userId = null,
            byte[] accessPayload = null,
            bool cleanProjectId = false,
            bool rehydrateOnImport = false) where TResponse : ProjectImportResponseBase, new()
        {
            // Any exception from migration, validation, import or rehydration is caught below and
            // turned into a Failed response.
            try
            {
                var warnings = new List<string>();
                ProjectExportModel projectModel;
                // The import runs inside a Serilog timed operation that logs its start and its
                // completion with the given templates; the early returns inside the using still
                // end the timing.
                using (Log.Logger.BeginTimedOperation("ImportProject: ImportExportModel -> Domain", null, LogEventLevel.Debug, null, LogEventLevel.Warning,
                    "[PMCS] Beginning operation {TimedOperationId}: {TimedOperationDescription}",
                    "[PMCS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)",
                    "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)"))
                {
                    // An empty access payload is treated the same as a missing one before it is
                    // converted for the import.
                    if ((accessPayload != null) && (accessPayload.Length == 0)) accessPayload = null;

                    // The code treats a null result as meaning the export file comes from a newer
                    // version of the application than this one.
                    projectModel = _exportModelMigrationDomainService.MigrateToCurrentVersion(data, cleanProjectId);

                    // Fails without touching any data; nothing has been imported yet at this
                    // point.
                    if (projectModel == null)
                    {
                        return new TResponse
                        {
                            Status = ReturnStatus.Failed,
                            Error = "The export file is from a more recent version of the application and cannot be imported."
                        };
                    }

                    // Only results that carry a non-blank error message count as failures; all of
                    // them are joined, one per line, into the response error.
                    var validationResults = projectModel.Validate().Where(vr => vr.ErrorMessage.IsNotNullOrWhiteSpace());

                    if (validationResults.Any())
                    {
                        return new TResponse
                        {
                            Status = ReturnStatus.Failed,
                            Error = string.Join(Environment.NewLine, validationResults)
                        };
                    }

                    // Import and optional rehydration run in the same ExecuteWork body.
                    // Rehydration goes through the public RehydrateArchivedProject method, so it
                    // runs in a nested ExecuteWork call.
                    var project = ExecuteWork<Project>(() =>
                    {
                        // The domain import adds any non-fatal problems to the warnings list,
                        // which is returned with the successful response.
                        var projectResult = _importExportDomainService.Import(projectModel, userId, warnings, folderId, accessPayload.FromTransportPayloadOrDefault());
                        // Rehydration happens only when the imported project is archived and the
                        // caller asked for it.
                        if (projectResult.IsArchived && rehydrateOnImport)
                        {
                            RehydrateArchivedProject(new RehydrateArchivedProjectRequest { ProjectId = projectResult.Id, });
                        }
                        return projectResult;
                    });
                    return new TResponse
                    {
                        Status = ReturnStatus.Success,
                        ProjectId = project.Id,
                        Warnings = warnings
                    };
                }
            }
            catch (Exception ex)
            {
                // Logged before returning, because the caller receives only the formatted message
                // and the stack-trace text.
                Log.Error(ex, "Import Project Error");
                return new TResponse
                {
                    Status = ReturnStatus.Failed,
                    Error = ex.Format(),
                    ErrorWithStackTrace = ex.ToString()
                };
            }
        }

        /// <summary>
        /// Builds a project from a pair of CATS import models. Unlike the export-file import, this
        /// path has no version migration or model validation: the models are converted and imported
        /// directly into the requested folder.
        /// </summary>
        public ImportCatsDataResponse ImportCatsData(ImportCatsDataRequest request)
        {
            try
            {
                ProjectExportModel projectModel;
                Project project;
                using (Log.Logger.BeginTimedOperation("ImportProject: ImportExportModel -> Domain", null, LogEventLevel.Debug, null, LogEventLevel.Warning,
                    "[PMCS] Beginning operation {TimedOperationId}: {TimedOperationDescription}",
                    "[PMCS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)",
                    "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)"))
                {
                    // Both models are required; if either is missing, an exception is thrown,
                    // which the catch below turns into a Failed response.
                    if (request.CatsDcDataImportModel == null
                        || request.CatsOhDataImportModel == null)
                    {
                        throw new ExpertEstimationException("One or more xml files have not been supplied correctly.");
                    }

                    // Both models are combined into a single export model, which then takes the
                    // same import path as uploaded export files.
                    projectModel = _catsImportModelToExportModelDomainService.ToExportModel(request.CatsDcDataImportModel, request.CatsOhDataImportModel);

                    // The current user's name is recorded as the creator, because the import call
                    // below passes no user ID.
                    projectModel.CreatedBy = _currentContext.Username;
                    

                    project = ExecuteWork(() =>
                    {
                        // Passes no user ID and no access payload, and gives a new warnings list
                        // that is never read, so any import warnings are discarded.
                        return _importExportDomainService.Import(projectModel, null, new List<string>(), request.FolderId, null);
                    });
                }
                // Built after the timed operation has ended, using the project assigned inside it.
                return new ImportCatsDataResponse
                {
                    Status = ReturnStatus.Success,
                    ProjectId = project.Id,
                };
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Import CATS Project Error");
                return new ImportCatsDataResponse
                {
                    Status = ReturnStatus.Failed,
                    Error = ex.Format(),
                    ErrorWithStackTrace = ex.ToString()
                };
            }
        }

        /// <summary>
        /// Writes the project into a recyclable memory stream and returns it as byte blocks,
        /// together with the name the domain service reports. Failures are reported through
        /// ErrorMessages rather than thrown.
        /// </summary>
        public ExportProjectResponse ExportProject(ExportProjectRequest request)
        {
            try
            {
                //must be using RecyclableMemoryStream for large data
                RecyclableMemoryStream stream = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
                // The flags choose whether attachments and save points are included; the return
                // value becomes ProjectName in the response.
                string name = _importExportDomainService.ExportToStream(stream, request.Id, request.UserId, request.ExportId, request.WithAttachments, request.WithProjectSavePoints);
                // Splitting the data into blocks avoids one large array and gives the byte[][]
                // shape that the import methods accept.
                byte[][] bytes = stream.ReadLargeDataIntoBlocks();
                return new ExportProjectResponse
                {
                    ProjectName = name,
                    Data = bytes
                };
            }
            catch (Exception ex)
            {
                // On failure, ProjectName is set to a fixed placeholder and the exception message
                // is added to the error text.
                Log.Error(ex, "An error occurred during export of project");
                return new ExportProjectResponse
                {
                    ProjectName = "Project Export Error",
                    ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = $"An error occurred exporting the project. Error: {ex.Message}" } }
                };
            }
        }

        /// <summary>
        /// Deletes each requested project independently and returns a result for every ID.
        /// Registrations made while the work runs are collected in a list, so they can be released
        /// after ExecuteWork returns.
        /// </summary>
        public DeleteProjectsResponse DeleteProjects(DeleteProjectsRequest request)
        {
            // we'll need to unregister the projects later, so store the things that we'll need for that step
            var registeredInterestDetails = new List<Tuple<Guid, Guid>>();

            // The result is held in a variable rather than returned at once, so that the
            // unregistration loop can run first.
            var result = ExecuteWork(() =>
            {
                var response = new Dictionary<Guid, ProjectDeleteResultDto>();
                foreach (Guid id in request.ProjectIds)
                {
                    // Each ID gets its result entry before any check. Because Dictionary.Add
                    // throws on a duplicate key, an ID repeated in the request throws at this
                    // point.
                    response.Add(id, new ProjectDeleteResultDto());
                    var connectedClients = _connectedClientManager.GetAllClientsForProject(id);

                    // A project that any client has open is skipped and reported with every
                    // connected client as "user (machine)", and no interest is registered for it.
                    if (connectedClients.Any())
                    {
                        IEnumerable<string> connectedClientsDescription = connectedClients.Select(c => "{0} ({1})".FormatWith(c.UserName, c.Machine));
                        response[id].Message = "This project cannot be deleted because it is in use by " + string.Join(", ", connectedClientsDescription);
                        continue;
                    }

                    // register interest in the projects that link to this project while it is being deleted
                    var projectsThatLinkToThisProject = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(id);
                    // Each project that links to the one being deleted gets a registration, and
                    // the pair (registration result, linking project ID) is stored. For example,
                    // deleting P while Q and R link to it stores two pairs.
                    foreach (var p in projectsThatLinkToThisProject)
                    {
                        registeredInterestDetails.Add(new Tuple<Guid, Guid>(_projectRegisteredTask.RegisterProjectInterest(p), p));
                    }

                    // The registrations are made before this call and are kept whether or not the
                    // delete succeeds.
                    if (_projectManagementDomainService.DeleteProject(id))
                    {
                        response[id].Success = true;
                    }
                    else
                    {
                        // A false result is reported as the project no longer existing on the
                        // server.
                        response[id].Message = "This project could not be deleted as it no longer exists on the server.";
                    }
                }

                return new DeleteProjectsResponse()
                {
                    DeletionResults = response
                };
            });

            // unregister the projects for which we registered interest earlier in the process
            foreach (var storedDetail in registeredInterestDetails)
            {
                // Releases each stored registration using the value that RegisterProjectInterest
                // returned together with the linking project's ID.
                _projectRegisteredTask.UnregisterProjectInterest(storedDetail.Item1, storedDetail.Item2);
            }

            return result;
        }

        /// <summary>
        /// Reads Jobpac export options for one project inside ExecuteWork.
        /// </summary>
        public GetJobpacExportOptionsResponse GetJobpacExportOptions(GetJobpacExportOptionsRequest request)
        {
            return ExecuteWork(() => { return _jobpacExportDomainService.GetJobpacExportOptions(request.Id); });
        }

        /// <summary>
        /// Unlike the Jobpac and expert-project methods, the three Coins methods call their
        /// services directly, without ExecuteWork or a registered task.
        /// </summary>
        public GetCoinsExportOptionsResponse GetCoinsExportOptions(GetCoinsExportOptionsRequest request)
        {
            return new GetCoinsExportOptionsResponse
            {
                Options = _getCoinsExportOptionService.Execute(request.Id)
            };
        }

        /// <summary>
        /// Copies the errors and warnings from the validation result into the response.
        /// </summary>
        public ValidateProjectForExportToCoinsResponse ValidateProjectForExportToCoins(ValidateProjectForExportToCoinsRequest request)
        {
            var validationResult = _validateCoinsExportService.Execute(request.ProjectId, request.ValidationDto);
            return new ValidateProjectForExportToCoinsResponse
            {
                Errors = validationResult.Errors,
                Warnings = validationResult.Warnings
            };
        }

        /// <summary>
        /// Returns the exported model in the response.
        /// </summary>
        public CoinsExportResponse ExportToCoins(ExportToCoinsRequest request)
        {
            return new CoinsExportResponse
            {
                Model = _exportToCoinsService.ExportProject(request.ProjectId, request.Dto)
            };
        }

        /// <summary>
        /// Validation runs through ExecuteRegisteredTask with the project ID, inside ExecuteWork.
        /// </summary>
        public ValidateProjectForExportToJobpacResponse ValidateProjectForExportToJobpac(ValidateProjectForExportToJobpacRequest request)
        {
            return ExecuteWork(() =>
            {
                return _projectRegisteredTask.ExecuteRegisteredTask(() => _jobpacExportDomainService.ValidateProjectForExport(request.ProjectId, request.ValidationDto), request.ProjectId);
            });
        }

        public JobpacExportResponse ExportToJobpac(ExportToJobpacRequest request)
        {
            return ExecuteWork(() =>
            {
                // The server's own machine name is passed along with the export settings from the
                // request; the access payload is converted from its transport form first.
                return _projectRegisteredTask.ExecuteRegisteredTask(() =>
                        _jobpacExportDomainService.ExportProject(request.ProjectId, request.Dto.CodeSetId, request.Dto.ResourceTypeMapping,
                        request.Dto.ExportFilePath, Environment.MachineName, request.Dto.AccessPayLoad.FromTransportPayloadOrDefault()),
                        request.ProjectId);
            });
        }

        /// <summary>
        /// Reads expert-project export options for one project inside ExecuteWork.
        /// </summary>
        public ExpertProjectExportOptionsResponse GetExpertProjectExportOptions(GetExpertProjectExportOptionsRequest request)
        {
            return ExecuteWork(() => { return _expertProjectExportDomainService.GetExpertProjectExportOptions(request.Id); });
        }

        public ValidateProjectForExportToExpertProjectResponse ValidateProjectForExportToExpertProject(ValidateProjectForExportToExpertProjectRequest request)
        {
            return ExecuteWork(() =>
            {
                // Validates against the chosen code set, wrapped as a registered task for this
                // project.
                return _projectRegisteredTask.ExecuteRegisteredTask(() => _expertProjectExportDomainService.ValidateProjectForExport(request.ProjectId, request.CodeSetId), request.ProjectId);
            });
        }

        public ExportToExpertProjectResponse ExportToExpertProject(ExportToExpertProjectRequest request)
        {
            return ExecuteWork(() =>
            {
                // Produces the XML export. The cash-flow scenario, resource conversion, GST
                // settings and the converted access payload are all taken from the request.
                return _projectRegisteredTask.ExecuteRegisteredTask(() =>
                    _expertProjectExportDomainService.ExportProjectAsXml(request.ProjectId, request.CodeSetId, request.CashFlowScenarioId,
                        request.ConvertOtherResourceToType, request.AccessPayLoad.FromTransportPayloadOrDefault(), request.ApplyGST, request.IncludeGSTInSellingRates),
                        request.ProjectId);
            });
        }

        /// <summary>
        /// Also called from the import path when an imported archived project has to be rehydrated.
        /// </summary>
        public RehydrateArchivedProjectResponse RehydrateArchivedProject(RehydrateArchivedProjectRequest request)
        {
            return ExecuteWork(() => _projectArchivingDomainService.RehydrateProject(request));
        }
    }
}
