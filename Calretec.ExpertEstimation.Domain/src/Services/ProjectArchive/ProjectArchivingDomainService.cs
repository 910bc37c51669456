/*
 * Moves projects out of the active store into archive records and restores them from there. Three
 * entry points pick projects differently: by the configured cut-off via ProjectArchivalContext,
 * all unarchived projects without active subscriptions, or all unarchived projects when no known
 * user is connected. Each hands its ids to ArchiveProjectsInternal. That method exports each
 * project to a byte array, stages it in the archive repository and marks the project archived. It
 * commits the unit of work only after repeated interest checks and a last-modified comparison
 * pass. RehydrateProject migrates a stored export, imports it under the requested id and forces a
 * recalculation.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.ProjectArchive;

public class ProjectArchivingDomainService : DomainServiceThatWritesAggregates, IProjectArchivingDomainService
{
    #region fields

    /// <summary>
    /// Returned or logged whenever ArchiveProjectsInternal reports false. That also covers the
    /// too-large export and changed modified date cases, not only interest.
    /// </summary>
    private const string ArchivingProjectsFailedDueToInterestError = "Archiving failed, Interest in project detected.";

    private readonly IConnectedUsersQueryService _connectedUsersQueryService;
    private readonly IProjectManagementDomainService _projectManagementDomainService;
    private readonly IServerConfigurationRepository _serverConfigurationRepository;
    private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
    private readonly IImportExportDomainService _importExportDomainService;
    private readonly IArchiveProjectsRepository _archiveProjectsRepository;
    private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
    private readonly IExportModelMigrationDomainService _exportModelMigrationDomainService;
    private readonly IProjectScheduleRepository _projectScheduleRepository;
    private readonly IInterestSubscriptionManager _interestSubscriptionManager;

    #endregion

    #region constructors

    public ProjectArchivingDomainService(IConnectedUsersQueryService connectedUsersQueryService, IProjectManagementDomainService projectManagementDomainService, IServerConfigurationRepository serverConfigurationRepository, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IProjectScheduleRepository projectScheduleRepository,
        IImportExportDomainService importExportDomainService, IArchiveProjectsRepository archiveProjectsRepository, IProjectPropertiesDomainService projectPropertiesDomainService, IExportModelMigrationDomainService exportModelMigrationDomainService, IUnitOfWork unitOfWork, IInterestSubscriptionManager interestSubscriptionManager) : base(unitOfWork)
    {
        _connectedUsersQueryService = connectedUsersQueryService;
        _projectManagementDomainService = projectManagementDomainService;
        _serverConfigurationRepository = serverConfigurationRepository;
        _projectScheduleRepository = projectScheduleRepository;
        _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
        _importExportDomainService = importExportDomainService;
        _archiveProjectsRepository = archiveProjectsRepository;
        _projectPropertiesDomainService = projectPropertiesDomainService;
        _exportModelMigrationDomainService = exportModelMigrationDomainService;
        _interestSubscriptionManager = interestSubscriptionManager;
    }

    #endregion

    #region public methods

    /// <summary>
    /// Forces an archive run on all unarchived projects that have no active subscriptions.
    /// </summary>
    public string ForceArchiveInactiveProjects()
    {
        var projectsToIgnore = _interestSubscriptionManager.GetProjectsWithActiveSubscriptions();
        // No cut-off date applies here. Every unarchived project without an active subscription is
        // included.
        var projectIdsToArchive = _projectScheduleQueryDomainService.GetAllProjects().Where(p => p.IsArchived == false && !projectsToIgnore.Contains(p.Id)).Select(project => project.Id).ToList();

        if (projectIdsToArchive.Count == 0)
            return "Archiving failed, currently no inactive projects.";

        if (!ArchiveProjectsInternal(projectIdsToArchive))
            return ArchivingProjectsFailedDueToInterestError;

        return $"Archived {projectIdsToArchive.Count} previously unarchived projects.";
    }

    /// <summary>
    /// Forces an archive run on all unarchived projects.
    /// </summary>
    public string ForceArchiveAllProjects()
    {
        var projectIdsToArchive = _projectScheduleQueryDomainService.GetAllProjects().Where(p => p.IsArchived == false).Select(project => project.Id).ToList();

        // IncludeRequestingUser means the caller itself counts as connected when known. The id
        // list is built before this check, but nothing is written until ArchiveProjectsInternal
        // runs.
        if (_connectedUsersQueryService.GetConnectedUsers(new GetConnectedUsersRequest { IncludeRequestingUser = true }).ConnectedUsers.KnownUsers.Any())
            return "Can't archive all projects while users are connected to the server.";

        // Subscribed projects are not filtered out first, so interest in any one project makes the
        // whole run return false.
        if (!ArchiveProjectsInternal(projectIdsToArchive))
            return ArchivingProjectsFailedDueToInterestError;

        return $"Archived {projectIdsToArchive.Count} previously unarchived projects.";
    }

    /// <summary>
    /// Archives projects ids determined by the archive configuration.
    /// </summary>
    public void ArchiveProjects()
    {
        var projectsToIgnore = _interestSubscriptionManager.GetProjectsWithActiveSubscriptions();
        // Uses the configured cut-off and the access metadata through ProjectArchivalContext, with
        // subscribed projects passed as ids to keep.
        var results = IdentifyProjectsToArchive(projectsToIgnore);

        if (results.Count == 0) return;

        LogArchivingMessage(results.Count);

        if (!ArchiveProjectsInternal(results))
            Log.Debug(ArchivingProjectsFailedDueToInterestError);
    }

    #endregion

    #region public methods

    /// <summary>
    /// Restores the project corresponding to the given Id from an archived state into the active database
    /// </summary>
    public RehydrateArchivedProjectResponse RehydrateProject(RehydrateArchivedProjectRequest request)
    {
        var response = new RehydrateArchivedProjectResponse();

        var archiveProject = _archiveProjectsRepository.Get(request.ProjectId);

        if (archiveProject == null)
        {
            response.ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(), $"Archive Project with Id {request.ProjectId} was not found"));
            return response;
        }

        // The stored export bytes are migrated to the current model before import. The false
        // argument is passed through unchanged.
        var exportModel =
            _exportModelMigrationDomainService.MigrateToCurrentVersion(
                new[] { archiveProject.ExportedProjectFile }, false);

        var importMessages = new List<string>();

        //The id needs to be reset in the case of a duplicated archived project
        exportModel.Id = request.ProjectId;

        // Import problems come back through importMessages and become error messages. The project
        // is still force-calculated below either way.
        _importExportDomainService.ImportFromArchive(exportModel, importMessages);

        if (importMessages.Any())
        {
            response.ErrorMessages.AddRange(importMessages.Select(iw => new ResponseMessage(Guid.NewGuid(), iw)));
        }

        _projectManagementDomainService.ForceCalculateProject(request.ProjectId);

        return response;
    }

    #endregion

    #region private methods

    private ArchiveProject CreateArchiveProject(Guid projectId)
    {
        // The using disposes the pooled stream only after ToArray has copied its contents out.
        using var streamWithFile = Wrappers.MemoryStreamManager.GetRecyclableMemoryStreamInstance();
        _importExportDomainService.ExportToStream(streamWithFile, projectId, null, true, true, true);

        // A single byte array can't hold more than int.MaxValue elements, so larger exports are
        // rejected before the copy.
        if (streamWithFile.Length > int.MaxValue)
        {
            throw new ArchiveProjectTooLargeException(projectId);
        }

        return new ArchiveProject(projectId, streamWithFile.GetReadOnlySequence().ToArray());
    }

    private ISet<Guid> IdentifyProjectsToArchive(HashSet<Guid> projectsToIgnore) =>
        CreateContext(projectsToIgnore).GetResults();

    private ProjectArchivalContext CreateContext(HashSet<Guid> projectsToIgnore)
    {
        var archiveCutOffDate = GetArchivalCutoffDate();

        var projects = _projectScheduleQueryDomainService.GetAllProjects().ToArray();

        var projectMetaById = _projectScheduleRepository.GetForRead().ProjectMetadata;

        return new ProjectArchivalContext(projects, projectMetaById, projectsToIgnore, archiveCutOffDate);
    }

    private DateTime GetArchivalCutoffDate()
    {
        var archivingConfiguration = _serverConfigurationRepository.GetConfiguration()
            .ProjectArchivingConfiguration;

        // checked makes the negation throw OverflowException instead of wrapping. A PeriodInDays
        // of 30 gives local now minus 30 days, with the time of day kept; ProjectArchivalContext
        // truncates it later.
        return DateTime.Now.AddDays(checked(archivingConfiguration.PeriodInDays * -1));
    }

    private void LogArchivingMessage(int projectsToArchiveCount)
    {
        const string prefix = "[PAS]";

        var projectPluralization = projectsToArchiveCount == 1 ? string.Empty : "s";
        var baseMessage = $"Project{projectPluralization}";

        // A count of 1 logs "[PAS] Archiving 1 Project", and a count of 4 logs "[PAS] Archiving 4
        // Projects".
        var message = projectsToArchiveCount < 1 ? "No projects to archive." : $"Archiving {projectsToArchiveCount} {baseMessage}";

        Log.Debug($"{prefix} {message}");
    }

    /// <summary>
    /// Stages each project's archive copy and archived flag. It commits only if no interest appears
    /// and no recorded last-modified date changes during the run. Every false return happens before
    /// Commit, so in that case this method commits nothing, including projects staged earlier in
    /// the loop.
    /// </summary>
    private bool ArchiveProjectsInternal(IEnumerable<Guid> projectIdsToArchive)
    {
        var modifiedDateByProjectId = new Dictionary<Guid, DateTimeOffset?>();

        foreach (var id in projectIdsToArchive)
        {
            // Early exit condition, check before initializing variables
            if (_interestSubscriptionManager.DoesInterestExistForProject(id))
                return false;

            ArchiveProject archiveProject;

            ProjectPropertiesDatesDto dates;

            //We can't save, no point in attempting to save regardless of whether interest exists or not
            try
            {
                // Only ArchiveProjectTooLargeException is caught. Any other export failure
                // propagates to the caller.
                archiveProject = CreateArchiveProject(id);
            }
            catch (ArchiveProjectTooLargeException e)
            {
                Log.Error(e, e.Message);
                return false;
            }

            // Even though we fetch all known Ids initially, we need to check again after any major I/O call
            if (_interestSubscriptionManager.DoesInterestExistForProject(id))
                return false;

            _archiveProjectsRepository.Add(archiveProject);
            _projectPropertiesDomainService.SetProjectIsArchived(id);

            dates = _projectPropertiesDomainService.GetProjectDatesProperties(id);

            // Dictionary.Add throws ArgumentException if the same id appears twice in the input.
            // The date is read after the archived flag is set, and it becomes the baseline that
            // CompareModifiedDates checks.
            modifiedDateByProjectId.Add(id, dates.LastModified);
        }

        // Check again before saving
        if (_interestSubscriptionManager.GetProjectsWithActiveSubscriptions().Intersect(projectIdsToArchive).Any())
            return false;

        // Check if any related projects were modified during this archive process
        if (modifiedDateByProjectId.Any(CompareModifiedDates))
            return false;

        //We've modified non project archive; let's tell the Unit of work about this so that it will save the changes
        UnitOfWork.SkipSettingLastModifiedDate = true;
        // Reached only when every id passed every interest check and CompareModifiedDates found no
        // change. The flag set just above is in force for this save.
        UnitOfWork.Commit();

        return true;
    }

    /// <summary>
    /// Returns true when a project's current last-modified date differs from the one recorded in
    /// the loop. Null against a value, either way round, counts as a change, and two nulls do not.
    /// Two values are compared exactly, so a recorded T against a current T is unchanged. Used with
    /// Any, so one true aborts the whole batch.
    /// </summary>
    private bool CompareModifiedDates(KeyValuePair<Guid, DateTimeOffset?> modifiedDateByProjectId)
    {
        var modifiedDate = _projectPropertiesDomainService.GetProjectDatesProperties(modifiedDateByProjectId.Key).LastModified;

        if (modifiedDate.HasValue != modifiedDateByProjectId.Value.HasValue)
            return true;

        if (!modifiedDate.HasValue)
            return false;

        return modifiedDate.GetValueOrDefault() != modifiedDateByProjectId.Value.GetValueOrDefault();
    }

    #endregion
}
