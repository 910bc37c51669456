/*
 * Handles project and folder management requests: assigning projects to folders, renaming,
 * reparenting, creating and deleting folders, creating projects from scratch, by cloning or from a
 * save point, deleting projects with an optional backup, and queuing calculations. Writes go
 * through aggregates loaded for write with the inherited UnitOfWork. The folder operations turn
 * ExpertEstimationException failures into ErrorMessages on the response instead of throwing.
 * Cloning and save-point restores both run through the import/export service: the source project
 * is exported, or a save point attachment is migrated, the export model is edited, and the result
 * is imported as a new project. The calculation methods compute nothing themselves; they queue
 * calculation types on the unit of work or raise domain facts.
 */
namespace Calretec.ExpertEstimation.Domain.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Domain.Entities.ProjectFoldersAggregate;
    using Domain.Entities.ServerConfigurationAggregate;
    using Domain.Interfaces;
    using Repositories;
    using WebServices.ProjectManagement;
    using Domain.Entities.ProjectAggregate;
    using Domain.Facts.Project;
    using Domain.Services.ImportExport;
    using Domain.Services.Query;
    using Domain.Services.Security;
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
    using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
    using Enums;
    using Exceptions;
    using Extensions;
    using Calretec.ExpertEstimation.ImportExport.Model;
    using Calretec.ExpertEstimation.Interfaces;
    using Utils;
    using WebServices.Messages;
    using WebServices.Project;
    using Serilog;
    using Domain.Repositories;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// Dependencies arrive through the primary constructor. The base class
    /// DomainServiceThatWritesAggregates receives the unit of work and exposes it as UnitOfWork,
    /// which the write paths here pass to repositories or use to send messages and schedule
    /// calculations.
    /// </summary>
    public class ProjectManagementDomainService(IUnitOfWork unitOfWork,
        IProjectRepository projectRepository,
        IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
        IProjectFoldersRepository projectFoldersRepository,
        IProjectFolderDomainService folderDomainService,
        IFinder<IProjectFolder> finder,
        IProjectCalculationsRepository calculationRepository,
        IImportExportDomainService importExportDomainService,
        IProjectSavePointsRepository projectSavePointsRepository,
        IAttachmentRepository attachmentRepository,
        IExportModelMigrationDomainService exportModelMigrationDomainService,
        IProjectResultRepository projectResultRepository,
        ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
        ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
        IServerConfigurationDomainService serverConfigurationDomainService,
        ICurrentContext currentContext,
        Func<DateTimeOffset> systemTime)
        : DomainServiceThatWritesAggregates(unitOfWork), IProjectManagementDomainService
    {
        private readonly IProjectRepository _projectRepository = projectRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository = projectFoldersRepository;
        private readonly IProjectFolderDomainService _folderDomainService = folderDomainService;
        private readonly IFinder<IProjectFolder> _finder = finder;
        private readonly IProjectCalculationsRepository _calculationRepository = calculationRepository;
        private readonly IImportExportDomainService _importExportDomainService = importExportDomainService;
        private readonly IProjectSavePointsRepository _projectSavePointsRepository = projectSavePointsRepository;
        private readonly IAttachmentRepository _attachmentRepository = attachmentRepository;
        private readonly IExportModelMigrationDomainService _exportModelMigrationDomainService = exportModelMigrationDomainService;
        private readonly IProjectResultRepository _projectResultRepository = projectResultRepository;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService = serverConfigurationDomainService;
        private readonly ICurrentContext _currentContext = currentContext;
        /// <summary>
        /// Clock supplied by the caller. Project creation and cloning read it once per request, so
        /// the Created stamp comes from this function rather than from the machine clock.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime = systemTime;

        public UpdateProjectsUseOfFolderResponse UpdateProjectsUseOfFolder(Guid projectId, Guid folderId)
        {
            var response = new UpdateProjectsUseOfFolderResponse();
            // The project is loaded for write before the folder is checked. When the folder check
            // fails, the method returns without calling SetFolderId, so the loaded project is left
            // unchanged.
            var project = _projectRepository.GetForWrite(projectId, UnitOfWork);

            ProjectFolder? folderForWrite;
            // A read copy of the folders aggregate is enough to test for existence. TryGetValue
            // leaves folderForWrite null when the id is unknown.
            _projectFoldersRepository.GetForRead().TryGetValue(folderId, out folderForWrite);

            // Guid.Empty skips the existence requirement and is passed to SetFolderId as is. Any
            // other id must name an existing folder, or the response carries a single error and
            // the project is not touched.
            if (folderId != Guid.Empty && folderForWrite == null)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new() { ErrorMessage = "Folder to assign to does not exist" }
                };
                return response;
            }

            project.SetFolderId(folderId);
            return response;
        }

        public UpdateFolderNameResponse UpdateFolderName(Guid folderId, string name)
        {
            var response = new UpdateFolderNameResponse();

            // An ExpertEstimationException thrown by UpdateFolder becomes a single error message
            // on the response. Exceptions of any other type propagate to the caller.
            var projectFolder = _projectFoldersRepository.GetForWrite(UnitOfWork);
            try
            {
                projectFolder.UpdateFolder(folderId, name);
            }
            catch (ExpertEstimationException exp)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new() { ErrorMessage = exp.Message }
                };
            }

            return response;
        }

        public WebServices.Shared.StandardResponse UpdateFolderParent(Guid folderId, Guid newParentFolderId)
        {
            var response = new WebServices.Shared.StandardResponse();
            var projectFolder = _projectFoldersRepository.GetForWrite(UnitOfWork);
            try
            {
                projectFolder.UpdateFolderParent(folderId, newParentFolderId);
            }
            catch (ExpertEstimationException exp)
            {
                // Unlike the other folder operations, this failure is also logged with both ids
                // before it is returned as an error message.
                Log.Error(exp, "[PMDS] - UpdateFolderParent - Failed to update folder parent. FolderId: {FolderId}, NewParentFolderId: {NewParentFolderId}", folderId, newParentFolderId);
                response.ErrorMessages = [
                    new(){ErrorMessage = exp.Message}
                ];
            }

            return response;
        }

        public CreateNewFolderResponse CreateNewProjectFolder(CreateNewFolderRequest request)
        {
            var response = new CreateNewFolderResponse();

            var projectFolder = _projectFoldersRepository.GetForWrite(UnitOfWork);
            try
            {
                // ProjectFolderId is set only when AddFolder succeeds. After an
                // ExpertEstimationException the response carries the error and keeps the default
                // id.
                var newFolder = projectFolder.AddFolder(request.FolderName, request.ParentFolder);
                response.ProjectFolderId = newFolder.Id;
            }
            catch (ExpertEstimationException exp)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new() { ErrorMessage = exp.Message }
                };
            }

            return response;
        }

        public Dictionary<Guid, Project> GetProjectsUnderFolderNode(Guid folderId)
        {
            var folders = _projectFoldersRepository.GetForRead();
            var allProjects = _projectScheduleQueryDomainService.GetAllProjects();

            // Collects the ids of every folder beneath folderId and then adds folderId itself, so
            // projects sitting directly in the node are included. For a folder A with child B and
            // grandchild C, the set is {B, C, A}, and projects in any of those three folders are
            // returned.
            HashSet<Guid> projectFoldersAggregate = [.. _finder.GetDescendantsIds(folderId, folders.Folders)];
            _ = projectFoldersAggregate.Add(folderId);

            // Filters the full project list from the schedule query service rather than querying
            // by folder, and keys the result by project id.
            return allProjects.Where(p =>
                    projectFoldersAggregate.Contains(p.FolderId))
                .ToDictionaryWithCapacity(i => i.Id, i => i);
        }

        public DeleteFolderResponse DeleteFolder(Guid folderId)
        {
            var response = new DeleteFolderResponse();
            var projectFolders = _projectFoldersRepository.GetForWrite(UnitOfWork);
            try
            {
                // Any ExpertEstimationException from DeleteFolder is reported in the response
                // instead of being thrown.
                projectFolders.DeleteFolder(folderId);
            }
            catch (ExpertEstimationException exp)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new() { ErrorMessage = exp.Message }
                };
            }

            return response;
        }

        /// <summary>
        /// Both public creation entry points delegate to CreateProjectInternal and behave the same
        /// way.
        /// </summary>
        public Project? CreateNewProject(CreateProjectDto dto, out string failureReason) => CreateProjectInternal(dto, out failureReason);

        public Project? CreateNewExpertProjectProject(CreateProjectDto dto, out string failureReason) => CreateProjectInternal(dto, out failureReason);

        /// <summary>
        /// A name already used by another project is rejected: the reason goes into failureReason
        /// and null is returned. Otherwise BasedOn chooses between cloning an existing project and
        /// creating an empty one. The clone path passes an empty reporting name. Errors inside
        /// CloneProject are thrown, and failureReason stays empty.
        /// </summary>
        private Project? CreateProjectInternal(CreateProjectDto dto, out string failureReason)
        {
            var tenderNumber = dto.ProjectTenderNumber;
            failureReason = string.Empty;
            var existingProject = _projectScheduleQueryDomainService.GetProjectWithName(dto.ProjectName);
            if (existingProject != null)
            {
                failureReason = "Could not create project. A project with the same name already exists.";
                return null;
            }

            if (dto.BasedOn.HasValue)
            {
                return CloneProject(dto.BasedOn.Value, dto.FolderId, dto.ProjectName, string.Empty, dto.ProjectType, dto.ProjectDescription, tenderNumber, _systemTime(), _currentContext.Username);
            }

            return CreateProject(dto.ProjectName, dto.ProjectProductType, dto.FolderId, dto.ProjectType, dto.ProjectDescription, tenderNumber, _systemTime(), _currentContext.Username);
        }

        /// <summary>
        /// BasedOn is required; without it the reason is set and null is returned. This path goes
        /// straight to CloneProject without the duplicate-name lookup, and it carries the DTO's
        /// reporting name into the clone.
        /// </summary>
        public Project? CreateProjectAsACopy(CreateProjectDto dto, out string failureReason)
        {
            failureReason = string.Empty;
            if (!dto.BasedOn.HasValue)
            {
                failureReason = "Copy As New must have a project to copy.";
                return null;
            }

            return CloneProject(dto.BasedOn.Value, dto.FolderId, dto.ProjectName, dto.ProjectNameForReporting, dto.ProjectType, dto.ProjectDescription, dto.ProjectTenderNumber, _systemTime(), _currentContext.Username);
        }

        /// <summary>
        /// Builds a new project from a stored save point of projectId. Each failed step sets
        /// failure and returns null. The checks run in this order: the project, the save points
        /// aggregate, the save point itself, its attachment data, and then migration of that data
        /// to the current export model version.
        /// </summary>
        public Project? CreateNewProjectFromSavePoint(Guid projectId, Guid projectSavePointId, bool includePreviousSavePoints, out string failure, Guid? userId = null)
        {
            var project = _projectRepository.GetForRead(projectId);
            if (project == null)
            {
                failure = "Could not locate the selected Project.";
                return null;
            }

            // The original project's folder is kept so that the restored copy is imported into the
            // same folder.
            var projectFolderId = project.FolderId;
            var projectSavePointAggregate = _projectSavePointsRepository.GetForRead(projectId);
            if (projectSavePointAggregate == null)
            {
                failure = "Could not locate the Project SavePoints aggregate.";
                return null;
            }

            // Passing the Any check guarantees that the First call below finds the save point.
            if (projectSavePointAggregate.SavePoints.IsNullOrEmpty() || !projectSavePointAggregate.SavePoints.Any(ps => ps.Id == projectSavePointId))
            {
                failure = "The Project SavePoint was not found.";
                return null;
            }

            var savePoint = projectSavePointAggregate.SavePoints.First(ps => ps.Id == projectSavePointId);
            var attachment = _attachmentRepository.Get(savePoint.AttachmentId);
            if (attachment == null || attachment.Data.IsNullOrEmpty())
            {
                failure = "The data for the targeted Project SavePoint could not be located.";
                return null;
            }

            //Migrate
            var versionMigratedData = _exportModelMigrationDomainService.MigrateToCurrentVersion([attachment.Data], false);
            // The attachment bytes go to migration as a single-element array. A null result means
            // they could not be brought to the current version.
            if (versionMigratedData == null)
            {
                failure = "The data relating to this Project SavePoint could not be successfully migrated to this server.";
                return null;
            }

            ////Here we clobber the data to convert it into a new project
            versionMigratedData.Name += " (SavePoint-" + savePoint.Name + ")";

            // The export model is edited before import so that the new project gets a distinct
            // name. For example, project Bridge with save point Week 3 becomes Bridge
            // (SavePoint-Week 3). The new project is recorded as created by the current user.
            versionMigratedData.CreatedBy = _currentContext.Username;

            //For save point projects by default we do not want to include previous save point sets, so we replace them with an empty set so that they are not included in the import.
            if (!includePreviousSavePoints)
            {
                versionMigratedData.ProjectSavePoints = new ProjectSavePointsExportModel { SavePoints = [] };
            }

            var backupFilePaths = new List<string>();
            // Imports under the original project's folder with the optional userId and an empty
            // backup path list. Exceptions from Import propagate, and failure is cleared only
            // after Import returns.
            var newProject = _importExportDomainService.Import(versionMigratedData, userId, backupFilePaths, projectFolderId);

            failure = string.Empty;
            return newProject;
        }

        /// <summary>
        /// Adds the project to the repository in the current unit of work and raises
        /// ProjectBeingCreated. It then reads the project's result entry and raises ProjectCreated
        /// with both. The reporting name is empty, and the project type is set after construction.
        /// </summary>
        private Project CreateProject(string projectName, ProjectProductType projectProductType, Guid folderId, ProjectType projectType, string projectDescription, string tenderNumber, DateTimeOffset systemTime, string currentUser)
        {
            var newProject = new Project(projectName, string.Empty, projectProductType, folderId, projectDescription, tenderNumber, systemTime, currentUser)
            {
                ProjectType = projectType
            };
            _projectRepository.Add(newProject, UnitOfWork);
            DomainFacts.Raise(new ProjectBeingCreated(newProject.Id));

            var result = _projectResultRepository.GetForRead(newProject.Id, false);
            DomainFacts.Raise(new ProjectCreated(newProject, result));

            return newProject;
        }
        /// <summary>
        /// Throws ExpertEstimationException instead of returning null when the source project or
        /// the target folder cannot be found.
        /// </summary>
        private Project CloneProject(Guid projectId, Guid folderId, string projectName, string projectNameForReporting, ProjectType projectType, string projectDescription, string projectTenderNumber, DateTimeOffset systemTime, string currentUser)
        {
            var cloneProject = _projectScheduleQueryDomainService.GetProjects([projectId]).FirstOrDefault();
            if (cloneProject == null)
            {
                throw new ExpertEstimationException("Could not locate the project to be cloned.");
            }

            var privilegeOptions = _securityConfigurationQueryDomainService.GetServerPrivilegeAssignmentOptions();
            // preservePermissions is true only when the copy goes to a different folder and the
            // server is not set to inherit privileges when copying. Same folder gives false. A
            // different folder with inheritance on gives false. A different folder with
            // inheritance off gives true.
            bool isFoldersChanged = cloneProject.FolderId != folderId;

            bool preservePermissions = isFoldersChanged && !privilegeOptions.InheritPrivilegesWhenCopyingProjects;
            ProjectExportModel exportModel = _importExportDomainService.Export(projectId, null, true, true, preservePermissions);
            // The identity fields of the exported model are overwritten so that the import creates
            // a project with the requested name, type, description, creation stamp, creator,
            // tender number and reporting name.
            exportModel.Name = projectName;
            exportModel.ProjectType = projectType;
            exportModel.Description = projectDescription;
            exportModel.Created = systemTime;
            exportModel.CreatedBy = currentUser;
            exportModel.TenderNumber = projectTenderNumber;
            exportModel.ProjectNameForReporting = projectNameForReporting;

            try
            {
                // The target folder travels as a path in the export model, because Import below
                // receives a null folder id. A failed folder lookup is rethrown with the project
                // name in the message.
                exportModel.FolderPath = _folderDomainService.GetFolderPath(folderId);
            }
            catch (ExpertEstimationException)
            {
                throw new ExpertEstimationException("Could not located the project folder for project {0}.".FormatWith(exportModel.Name));
            }

            // Import receives no user id and an empty backup path list, and the new project it
            // returns is passed back to the caller.
            return _importExportDomainService.Import(exportModel, null, new List<string>(), null);
        }

        /// <summary>
        /// ProjectDeletingMessage is sent before the backup and the deletion. When the server
        /// backup triggers include OnDelete, the project is exported to the backup path first,
        /// while it still exists. An exception during that export propagates, and the repository
        /// delete is not reached.
        /// </summary>
        public bool DeleteProject(Guid projectId)
        {
            UnitOfWork.SendMessage(new ProjectDeletingMessage(projectId));
            BackupConfiguration backupConfiguration = _serverConfigurationDomainService.GetServerConfiguration().BackupConfiguration;
            if (backupConfiguration.Triggers.HasFlag(BackupTriggers.OnDelete))
            {
                ExportBeforeDelete(projectId, backupConfiguration.BackupPath);
            }
            bool result = _projectRepository.Delete(projectId, UnitOfWork);
            // A project that is no longer stored has nothing left to delete: the caller reports it.
            if (result)
            {
                // ProjectDeleted is raised only when the repository reports that a deletion took
                // place.
                DomainFacts.Raise(new ProjectDeleted(projectId));
            }
            return result;
        }

        private void ExportBeforeDelete(Guid projectId, string backupPath)
        {
            // A project that cannot be read is logged and skipped, so the deletion goes ahead
            // without a backup.
            var project = _projectRepository.GetForRead(projectId, false);
            if (project == null)
            {
                Log.Debug("[PMDS] - Backup - Project with id {ProjectId} could not be found in the database. This project will not be backed up.", projectId);
                return;
            }

            string fileName = GenerateBackupFileName(project!.Name);
            string filePath = Path.Combine(backupPath, fileName);
            // The backup directory is created on demand. File.Create then creates the file, or
            // truncates an existing file with the same name.
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath); // Create the directory if it does not exist
            }

            Log.Debug("[PMDS] - Backup Before Delete - Exporting {ProjectName}.", project.Name);
            // The file stream stays open until the method returns, after ExportToStream has
            // written the project and returned its name for the log lines.
            using var memoryStream = File.Create(filePath);
            string projectName = _importExportDomainService.ExportToStream(memoryStream, projectId, null, false, true, true);
            Log.Debug("[PMDS] - {ProjectName} - Writing to file", projectName);
            Log.Debug("[PMDS] - Backup - {ProjectName} - Finished", projectName);
        }

        /// <summary>
        /// Produces name-yyyyMMdd-HHmmss.ee4 from the local clock after passing the name through
        /// CleanForFileName with '_'. The timestamp has one-second resolution.
        /// </summary>
        private string GenerateBackupFileName(string projectName)
        {
            string cleanProjectName = projectName.CleanForFileName('_');
            string date = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            return $"{cleanProjectName}-{date}.ee4";
        }

        public CalculateProjectResponse CalculateProject(Guid projectId)
        {
            // Returns at once when the project's results are already calculated. Otherwise it
            // walks every ScheduledCalculationType value and queues each selected one on the unit
            // of work.
            if (_projectResultRepository.GetForRead(projectId, false).IsCalculated)
            {
                return new CalculateProjectResponse();
            }

            var activeScenario = _cashFlowScenarioQueryDomainService.GetActiveScenario(new RequestBase<GetActiveCashFlowScenarioRequest>(new GetActiveCashFlowScenarioRequest { ProjectId = projectId })).ActiveCashFlowScenario;

            var calculationItems = (ScheduledCalculationType[])Enum.GetValues(typeof(ScheduledCalculationType));
            foreach (ScheduledCalculationType calcType in calculationItems)
            {
                // Escalation, PreEscalationCodeAllocation and PreEscalationCashFlowResourceUsage
                // are queued only when the active scenario has escalation enabled. A missing
                // scenario counts as disabled because the null-conditional result is compared with
                // true.
                if (calcType == ScheduledCalculationType.Escalation ||
                    calcType == ScheduledCalculationType.PreEscalationCodeAllocation ||
                    calcType == ScheduledCalculationType.PreEscalationCashFlowResourceUsage)
                {
                    if (activeScenario?.ScenarioOptions.EscalationOptions.IsEscalationEnabled != true)
                    {
                        continue;
                    }
                }

                // None is queued only when escalation is not enabled, so the two groups exclude
                // each other. With escalation on, the three escalation types are queued and None
                // is skipped. With it off, or with no active scenario, None is queued and the
                // three are skipped. All other types are queued in both cases.
                if (calcType == ScheduledCalculationType.None
                    && activeScenario?.ScenarioOptions.EscalationOptions.IsEscalationEnabled == true)
                {
                    continue;
                }

                UnitOfWork.ScheduleCalculation(projectId, calcType);
            }

            return new CalculateProjectResponse();
        }

        /// <summary>
        /// Queues only the three resource-related calculation types, without checking whether the
        /// results are already calculated.
        /// </summary>
        public void CalculateProjectResources(Guid projectId)
        {
            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.Resources);
            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.ResourceTemplates);
            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.SubcontractorComparisons);
        }

        /// <summary>
        /// Schedules nothing itself. For each linked project whose results are not calculated for
        /// resources, it raises LinkedProjectRequiresCalculation.
        /// </summary>
        public CalculateLinkedProjectsResponse CalculateLinkedProjects(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, false);
            List<Guid> linkedProjectIds = project.LinkedProjects.Keys.ToList();
            foreach (var linkedProjectId in linkedProjectIds)
            {
                var linkedProjectResults = _projectResultRepository.GetForRead(linkedProjectId);
                if (!linkedProjectResults.IsCalculatedForResources)
                {
                    DomainFacts.Raise(new LinkedProjectRequiresCalculation(linkedProjectId));
                }
            }

            return new CalculateLinkedProjectsResponse();
        }

        /// <summary>
        /// Unlike CalculateProject, this skips the IsCalculated shortcut, switches DeferSave off on
        /// the unit of work and clears the existing calculation contexts before queuing. The set of
        /// calculation types it picks for a given escalation setting matches CalculateProject.
        /// </summary>
        public CalculateProjectResponse ForceCalculateProject(Guid projectId)
        {
            Log.Debug("[PMDS] - [UnitOfWork:{unitOfWorkId}] - ForceCalculateProject - Start", UnitOfWork.Id);
            UnitOfWork.DeferSave = false;
            ClearScheduledCalculations(projectId);

            var activeScenario = _cashFlowScenarioQueryDomainService.GetActiveScenario(new RequestBase<GetActiveCashFlowScenarioRequest>(new GetActiveCashFlowScenarioRequest { ProjectId = projectId })).ActiveCashFlowScenario;

            var calculationItems = (ScheduledCalculationType[])Enum.GetValues(typeof(ScheduledCalculationType));
            foreach (ScheduledCalculationType calcType in calculationItems)
            {
                bool isRebuildProjectRelatedCalculation =
                    calcType == ScheduledCalculationType.Escalation ||
                    calcType == ScheduledCalculationType.PreEscalationCodeAllocation ||
                    calcType == ScheduledCalculationType.PreEscalationCashFlowResourceUsage;

                // Escalation-related types pass this test only with escalation enabled. Every
                // other type passes, and None is then filtered out below when escalation is on.
                if (!isRebuildProjectRelatedCalculation
                    || activeScenario?.ScenarioOptions.EscalationOptions.IsEscalationEnabled == true)
                {
                    if (calcType == ScheduledCalculationType.None
                        && activeScenario?.ScenarioOptions.EscalationOptions.IsEscalationEnabled == true)
                    {
                        continue;
                    }

                    UnitOfWork.ScheduleCalculation(projectId, calcType);
                }
            }

            Log.Debug("[PMDS] - [UnitOfWork:{unitOfWorkId}] - ForceCalculateProject - End", UnitOfWork.Id);
            return new CalculateProjectResponse();
        }

        /// <summary>
        /// Loads the project's calculations aggregate for write in the current unit of work and
        /// empties its CalculationContexts.
        /// </summary>
        private void ClearScheduledCalculations(Guid projectId)
        {
            var calculations = _calculationRepository.GetForWrite(projectId, UnitOfWork);
            calculations.CalculationContexts.Clear();
        }
    }
}
