/*
 * Answers read-only API queries about estimation projects: cost schedule items, projects,
 * resources, spread results, global defines, cost and margin summaries, cash flow scenarios and
 * usage, and code-set reports. Each public method reads aggregates through repositories or domain
 * services and converts them to DTOs. It passes the DTOs through the container-registered filters
 * that match the DTO and request types, then maps the result into response models. Methods taking
 * an id array return one entry per aggregate found, while single-project methods answer invalid or
 * missing inputs with status-coded error responses. Resource names are memoised per call, and
 * code-set queries may start and commit a calculation before answering 202.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.APIv2Models.Extensions;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.ProjectArchive;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;
using Serilog;
using ResourceUsage = Calretec.ExpertEstimation.Calculations.CalculatedEntities.ResourceUsage;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    /// <summary>
    /// All fields are readonly and set once in the constructor. Per-request caches, such as
    /// resource names per project, are local variables created inside each call, so nothing read
    /// for one request is carried into the next through this instance.
    /// </summary>
    public class ApiQueryDomainService : DomainService, IApiQueryDomainService
    {
        /// <summary>
        /// Each entry pairs a filter with metadata naming the entity type and the request model
        /// type it applies to. Filter runs only the entries whose two types equal its generic
        /// arguments exactly, in the order this sequence yields them.
        /// </summary>
        private readonly IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> _queryFilters;
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IDirectCostScheduleItemSpreadResultsDtoDomainService _directCostScheduleItemSpreadResultsDtoDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IProjectArchivingDomainService _projectArchivingDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        private readonly IProjectInfoDtoDomainService _projectInfoDtoDomainService;
        private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;
        private readonly IProjectPropertiesResourcesDtoDomainService _projectPropertiesResourcesDtoDomainService;
        private readonly IProjectPropertiesSchedulesDtoDomainService _projectPropertiesSchedulesDtoDomainService;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectResultRepository _projectResultRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IReportDomainService _reportDomainService;
        private readonly ICalculationDomainService _calculationDomainService;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        /// <summary>
        /// Used only in IsCalculatingCodeSet, where a triggered code-set calculation is committed.
        /// Every other path reads through GetForRead and writes nothing.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Each dependency is stored without a null check, so a null argument only shows up when a
        /// method that uses that dependency runs. The filters arrive wrapped in Meta so that Filter
        /// can read each filter's Metadata beside its Value.
        /// </summary>
        public ApiQueryDomainService(IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICodeSetQueryDomainService codeSetQueryDomainService,
            ICostScheduleDtoDomainService costScheduleDtoDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IDirectCostScheduleItemSpreadResultsDtoDomainService
                directCostScheduleItemSpreadResultsDtoDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IGlobalDefineListRepository globalDefineListRepository,
            IMarginResultsRepository marginResultsRepository,
            IProjectArchivingDomainService projectArchivingDomainService,
            IProjectFoldersRepository projectFoldersRepository,
            IProjectInfoDtoDomainService projectInfoDtoDomainService,
            IProjectInformationQueryDomainService projectInformationQueryDomainService,
            IProjectPropertiesResourcesDtoDomainService projectPropertiesResourcesDtoDomainService,
            IProjectPropertiesSchedulesDtoDomainService projectPropertiesSchedulesDtoDomainService,
            IProjectRepository projectRepository,
            IProjectResultRepository projectResultRepository,
            IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IReportDomainService reportDomainService,
            IResourceDtoDomainService resourceDtoDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            ISpreadResultsRepository spreadResultsRepository,
            ICalculationDomainService calculationDomainService,
            IMarginSettingsRepository marginSettingsRepository,
            IUnitOfWork unitOfWork)
        {
            _queryFilters = queryFilters;
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _directCostScheduleItemSpreadResultsDtoDomainService =
                directCostScheduleItemSpreadResultsDtoDomainService;
            _projectRepository = projectRepository;
            _projectResultRepository = projectResultRepository;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectArchivingDomainService = projectArchivingDomainService;
            _projectFoldersRepository = projectFoldersRepository;
            _projectInfoDtoDomainService = projectInfoDtoDomainService;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _codeSetQueryDomainService = codeSetQueryDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _globalDefineListRepository = globalDefineListRepository;
            _marginResultsRepository = marginResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceDtoDomainService = resourceDtoDomainService;
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _calculationDomainService = calculationDomainService;
            _unitOfWork = unitOfWork;
            _marginSettingsRepository = marginSettingsRepository;
            _reportDomainService = reportDomainService;
            _projectInformationQueryDomainService = projectInformationQueryDomainService;
            _projectPropertiesResourcesDtoDomainService = projectPropertiesResourcesDtoDomainService;
            _projectPropertiesSchedulesDtoDomainService = projectPropertiesSchedulesDtoDomainService;
        }

        /// <summary>
        /// Returns one entry per direct cost schedule that the repository finds for the given ids,
        /// so an id with no schedule produces no entry rather than an error. For each schedule, the
        /// items are filtered with requestModel and mapped with that project's user columns and
        /// resource names. The schedule ids are reported as project ids in the response.
        /// </summary>
        public DirectCostResponseAggregateModel GetDirectCostItems(DirectCostsRequestModel requestModel,
            Guid[] projectIds)
        {
            // The {name} placeholder is filled from GetType().Name, so a derived class logs under
            // its own name. Each public query method logs its entry this way at Verbose level.
            Log.Verbose("{name}.GetDirectCostItems Called", GetType().Name);

            // The ids in directCostSchedules are used as project ids below. The schedules are
            // keyed by the project they belong to.
            var directCostSchedules = _directCostScheduleRepository.GetManyForRead(projectIds, true);

            // This is shared across all projects in the request, so each project's resource
            // schedule is read at most once while building resource usage.
            var cachedResources = new Dictionary<Guid, Dictionary<Guid, string>>();
            // User columns are loaded once per project up front. The indexer below throws if a
            // schedule's project is not returned by GetProjects.
            var userDefinedColumnsByProjectId = _projectScheduleQueryDomainService.GetProjects(
                    directCostSchedules.Select(i => i.Id).Distinct().ToArray())
                .ToDictionary(i => i.Id,
                    i => _projectPropertiesSchedulesDtoDomainService.ToDto(i).ProjectUserColumns
                        .ToDictionary(uc => uc.Id, uc => uc));

            // A dictionary keyed by project id means duplicate schedules for one project throw
            // ArgumentException.
            var directCostItems = directCostSchedules.ToDictionary(k => k.Id,
                v => GetFilteredScheduleItems(v.Id, requestModel, v)
                    .Select(dto => BuildDirectCostItemResponseModel(dto, v.Id, cachedResources,
                        userDefinedColumnsByProjectId[v.Id])).ToArray());

            // Collects one response per dictionary entry. The item arrays were already
            // materialised by ToArray while the dictionary was built, so this loop only wraps
            // them.
            var directCostsByProject = new List<DirectCostResponseModel>();

            foreach (var kvp in directCostItems)
            {
                directCostsByProject.Add(new DirectCostResponseModel
                {
                    ProjectId = kvp.Key,
                    DirectCostItemResponseModelList = kvp.Value
                });
            }

            // With no schedules found, the aggregate still comes back with an empty
            // ItemsPerProject array, not null.
            return new DirectCostResponseAggregateModel { ItemsPerProject = directCostsByProject.ToArray() };
        }

        /// <summary>
        /// Returns the projects that the schedule query service finds for the ids and that pass the
        /// filters registered for the project DTO type with ProjectsRequestModel. Each project
        /// carries its folder path when its folder is in the folder collection.
        /// </summary>
        public ProjectsResponseModel GetProjects(ProjectsRequestModel requestModel, Guid[] projectIds)
        {
            Log.Verbose("{name}.GetProjects Called", GetType().Name);
            // The select is lazy, so project results are read one at a time while Filter
            // enumerates the projects. Only projects returned by the schedule query are included.
            var selector = _projectScheduleQueryDomainService.GetProjects(projectIds).Select(p =>
            {
                var projectResult = _projectResultRepository.GetForRead(p.Id);
                return _projectInfoDtoDomainService.ToDto(p, projectResult);
            });

            // Filter returns an array, so by the time the folders are read, every projection above
            // has already run, including each project-result read.
            var projects = Filter(selector, requestModel);
            // The whole folder collection is read once and reused for every project and for each
            // recursive step of BuildFolderPath.
            var projectFolders = _projectFoldersRepository.GetForRead();

            var projectsList = new List<ProjectResponseModel>();

            foreach (var project in projects)
            {
                var dto = new ProjectResponseModel(project);
                // Projects whose folder id is not in the folder collection are returned with no
                // Folder value set.
                if (projectFolders.TryGetValue(project.FolderId, out var folder))
                {
                    // For example, a project in folder C, under B, under A, gets the Folder value
                    // "A\B\C".
                    dto.Folder = BuildFolderPath(folder, projectFolders);
                }

                projectsList.Add(dto);
            }

            return new ProjectsResponseModel { ProjectResponseModelList = projectsList.ToArray() };
        }

        /// <summary>
        /// Follows the same flow as GetDirectCostItems over overhead cost schedules. There is one
        /// entry per schedule found, items are filtered with the overhead request model, and
        /// resource names are shared through one cache for the whole call. The user-column lookup
        /// by schedule id expects every schedule's project to be returned by GetProjects.
        /// </summary>
        public OverheadCostResponseAggregateModel GetOverheadCostItems(OverheadCostsRequestModel requestModel,
            Guid[] projectIds)
        {
            Log.Verbose("{name}.GetOverheadCostItems Called", GetType().Name);
            var overheadCostSchedules = _overheadCostScheduleRepository.GetManyForRead(projectIds, true);

            // Shared by all schedules of this call. GetResourcesForProject fills it on the first
            // item of each project, so three projects mean at most three resource schedule reads
            // for usage names, however many items there are.
            var cachedResources = new Dictionary<Guid, Dictionary<Guid, string>>();
            var userDefinedColumnsByProjectId = _projectScheduleQueryDomainService.GetProjects(
                    overheadCostSchedules.Select(i => i.Id).Distinct().ToArray())
                .ToDictionaryWithCapacity(i => i.Id,
                    i => _projectPropertiesSchedulesDtoDomainService.ToDto(i).ProjectUserColumns
                        .ToDictionaryWithCapacity(uc => uc.Id, uc => uc));

            // Each value is the mapped item array of one schedule. ToArray forces the filtering
            // and mapping while the dictionary is being built.
            var overheadCostItems = overheadCostSchedules.ToDictionaryWithCapacity(k => k.Id,
                v => GetFilteredScheduleItems(v.Id, requestModel, v)
                    .Select(dto => BuildOverheadCostItemResponseModel(dto, v.Id, cachedResources,
                        userDefinedColumnsByProjectId[v.Id])).ToArray());

            var overheadCostByProject = new List<OverheadCostResponseModel>();

            foreach (var kvp in overheadCostItems)
            {
                overheadCostByProject.Add(new OverheadCostResponseModel
                {
                    ProjectId = kvp.Key,
                    OverheadCostItemResponseModelList = kvp.Value
                });
            }

            return new OverheadCostResponseAggregateModel { ItemsPerProject = overheadCostByProject.ToArray() };
        }

        /// <summary>
        /// Builds one ResourcesResponseModel per resource schedule found, splitting each schedule's
        /// filtered resources into a base list (every type other than Group) and a group list.
        /// Projects are looked up only to get their resource user columns, so a schedule whose
        /// project is not found still produces an entry.
        /// </summary>
        public ResourcesResponseAggregateModel GetResources(ResourcesRequestModel requestModel, Guid[] projectIds)
        {
            Log.Verbose("{name}.GetResources Called", GetType().Name);

            // Keyed by project id, which matches the resource schedule id used for the TryGetValue
            // lookup in the loop.
            var projectsById = _projectScheduleQueryDomainService.GetProjects(projectIds)
                .ToDictionaryWithCapacity(k => k.Id);

            // Returns the resource schedules for the requested ids. Each schedule's Id is treated
            // as its project id below.
            var resourceSchedules = _resourceScheduleRepository.GetManyForRead(projectIds, true);

            Dictionary<Guid, string> resourceNamesById = new Dictionary<Guid, string>();

            var resources = new List<ResourcesResponseModel>();

            // Names from every schedule accumulate in resourceNamesById. Each group resource is
            // still built from the names of its own schedule only.
            foreach (var resourceSchedule in resourceSchedules)
            {
                // These names belong to this schedule only. The group builder uses them to name
                // the resources that appear inside a group's usage.
                var resourcesForSchedule = resourceSchedule.GetResourceNamesById();

                resourceNamesById.AddRange(resourcesForSchedule);

                // Held as an array so that the four Any and Where passes below all reuse one
                // filtered result.
                var resourceDtos = GetFilteredResources(resourceSchedule.Id, requestModel, resourceSchedule).ToArray();

                // A schedule whose project is not returned by the query gets an empty user-column
                // map. Its column values then come out with empty names instead of failing.
                var resourceUserColumnsById = projectsById.TryGetValue(resourceSchedule.Id, out var project)
                    ? GetUserColumnsForProject(project)
                    : new Dictionary<Guid, ResourceUserColumnDto>();

                // A list with no matching resources is set to null rather than to an empty array.
                // For example, a schedule holding only group resources yields a null
                // BaseResourceResponseModelList and a filled GroupResourceResponseModelList, and a
                // schedule whose resources are all removed by the filters yields two nulls.
                var model = new ResourcesResponseModel
                {
                    ProjectId = resourceSchedule.Id,
                    BaseResourceResponseModelList = resourceDtos.Any(i => i.ResourceType != ResourceType.Group)
                        ? resourceDtos.Where(i => i.ResourceType != ResourceType.Group)
                            .Select(i => BuildBaseResourceResponseModel(i, resourceUserColumnsById)).ToArray()
                        : null,
                    GroupResourceResponseModelList = resourceDtos.Any(i => i.ResourceType == ResourceType.Group)
                        ? resourceDtos.Where(i => i.ResourceType == ResourceType.Group)
                            .Select(i => BuildGroupResourceResponseModel(i, resourcesForSchedule, resourceUserColumnsById)).ToArray()
                        : null
                };

                resources.Add(model);
            }

            return new ResourcesResponseAggregateModel { ResourcesByProject = resources.ToArray() };
        }

        /// <summary>
        /// Returns one entry per spread-results aggregate found for the ids, so an id with no
        /// spread results produces no entry. Each aggregate's per-item results are converted to
        /// DTOs, filtered, and mapped with BuildSpreadResultResponseModel.
        /// </summary>
        public SpreadResultsResponseAggregateModel GetSpreadResults(SpreadResultsRequestModel requestModel,
            Guid[] projectIds)
        {
            Log.Verbose("{name}.GetSpreadResults Called", GetType().Name);

            var spreadResults = _spreadResultsRepository.GetManyForRead(projectIds, true);

            // Items are keyed by spread-result id. Building the dictionary throws if two results
            // share an id.
            var filteredResults = spreadResults.ToDictionary(i => i.Id,
                v => GetFilteredSpreadResultItems(v.Id, v, requestModel));

            var resultsByProject = new List<SpreadResultsResponseModel>();

            foreach (var kvp in filteredResults)
            {
                // The spread-result id is reported as ProjectId, the same way
                // GetProjectSpreadResults takes ProjectId from spreadResults.Id.
                var model = new SpreadResultsResponseModel
                {
                    ProjectId = kvp.Key,
                    SpreadResultResponseModelList = kvp.Value.Select(BuildSpreadResultResponseModel).ToArray()
                };

                resultsByProject.Add(model);
            }

            return new SpreadResultsResponseAggregateModel { SpreadResultsByProject = resultsByProject.ToArray() };
        }

        /// <summary>
        /// Single-project form of GetDirectCostItems. It first checks that the project exists, then
        /// maps the filtered items using a fresh resource-name cache and this project's own
        /// schedule user columns.
        /// </summary>
        public DirectCostResponseModel GetProjectDirectCostItems(DirectCostsRequestModel requestModel)
        {
            Log.Verbose("{name}.GetDirectCostItemsForProject Called", GetType().Name);

            // The null-forgiving operator only silences the compiler; if ProjectId is null, Value
            // throws InvalidOperationException. Callers must therefore have set ProjectId. Every
            // method that takes a single-project request model starts this way.
            var projectIdValue = requestModel.ProjectId!.Value;
            var project = _projectRepository.GetForRead(projectIdValue);
            // A missing project returns 404 before any schedule read.
            if (project == null)
            {
                return ResponseExtensions.CreateErrorResponse<DirectCostResponseModel>(
                    ApiQueryResources.ProjectNotFoundErrorTitle,
                    ApiQueryResources.ProjectNotFoundErrorDescription,
                    projectIdValue,
                    HttpStatusCode.NotFound);
            }

            // Keyed by column id so that each item's column values can find their name and
            // reference. ToDictionary throws ArgumentException if two columns share an id.
            var userColumnsById =  _projectPropertiesSchedulesDtoDomainService.ToDto(project).ProjectUserColumns
                .ToDictionary(i => i.Id, i => i);

            // The schedule is passed on without a null check, and GetFilteredScheduleItems reads
            // its ItemsById straight away.
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectIdValue);

            var dtos = GetFilteredScheduleItems(projectIdValue, requestModel, directCostSchedule);

            // Local to this call. With a single project, the resource schedule is read at most
            // once for usage names, however many items there are.
            var cachedResources = new Dictionary<Guid, Dictionary<Guid, string>>();
            // ProjectId is copied from the request as it is, not taken from the loaded project.
            var response = new DirectCostResponseModel { ProjectId = requestModel.ProjectId };
            response.DirectCostItemResponseModelList =
                dtos.Select(i => BuildDirectCostItemResponseModel(i, projectIdValue, cachedResources, userColumnsById)).ToArray();

            return response;
        }

        /// <summary>
        /// Reads the project's global define list, copies each item into a GlobalDefineDto, filters
        /// the copies, and maps the survivors. There is no project existence check, so the outcome
        /// for an unknown id depends on what the repository returns.
        /// </summary>
        public GlobalDefinesResponseModel GetProjectGlobalDefines(GlobalDefinesRequestModel requestModel)
        {
            Log.Verbose("{name}.GetGlobalDefinesForProject Called", GetType().Name);
            var projectIdValue = requestModel.ProjectId!.Value;
            // The response takes its project id from the schedule, not from the request.
            var schedule = _globalDefineListRepository.GetForRead(projectIdValue);

            // Copying into GlobalDefineDto lets the filters registered for GlobalDefineDto with
            // GlobalDefinesRequestModel apply. Name, description, reference and value are carried
            // through unchanged.
            var globalDefineDtos = schedule.Items.Select(d =>  new GlobalDefineDto
            {
                Name = d.Name,
                Description = d.Description,
                Reference = d.Reference,
                Value = d.Value
            }).ToArray();

            // dtos is the filtered array. If it is empty, the response list is an empty array
            // rather than null.
            var dtos = Filter(globalDefineDtos, requestModel);

            var response = new GlobalDefinesResponseModel { ProjectId = schedule.Id };
            response.GlobalDefineResponseModelList =
                dtos.Select(i => new GlobalDefineResponseModel
                {
                    Name = i.Name,
                    Description = i.Description,
                    Reference = i.Reference,
                    Value = i.Value,
                }).ToArray();

            return response;
        }

        /// <summary>
        /// Mirrors GetProjectDirectCostItems, reading the overhead cost schedule and mapping its
        /// items with BuildOverheadCostItemResponseModel.
        /// </summary>
        public OverheadCostResponseModel GetProjectOverheadCostItems(OverheadCostsRequestModel requestModel)
        {
            Log.Verbose("{name}.GetOverheadCostItemsForProject Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;
            // A missing project returns 400 here, whereas the direct-cost variant returns 404 for
            // the same case.
            var project = _projectRepository.GetForRead(requestModel.ProjectId.Value);
            if (project == null)
            {
                return ResponseExtensions.CreateErrorResponse<OverheadCostResponseModel>(
                    ApiQueryResources.ProjectNotFoundErrorTitle,
                    ApiQueryResources.ProjectNotFoundErrorDescription,
                    projectIdValue,
                    HttpStatusCode.BadRequest);
            }

            // Column ids key the lookup used for each item's user column values. The item mapping
            // indexes this map directly.
            var userColumnsById =  _projectPropertiesSchedulesDtoDomainService.ToDto(project).ProjectUserColumns
                .ToDictionaryWithCapacity(i => i.Id, i => i);

            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectIdValue);

            var dtos = GetFilteredScheduleItems( projectIdValue, requestModel, overheadCostSchedule);

            // A fresh cache for this call, so the project's resource schedule is read at most once
            // for usage names.
            var cachedResources = new Dictionary<Guid, Dictionary<Guid, string>>();
            var response = new OverheadCostResponseModel { ProjectId = requestModel.ProjectId };
            response.OverheadCostItemResponseModelList = dtos.Select(i =>
                BuildOverheadCostItemResponseModel(i, projectIdValue, cachedResources, userColumnsById)).ToArray();

            return response;
        }

        /// <summary>
        /// Reads estimated costs, margin results, margin settings and the active cash flow scenario
        /// for one project, and copies their figures into a single summary. Each cost block pairs a
        /// project-level total with five per-resource-type figures. The tax and project totals
        /// switch to their escalation variants when the active scenario includes escalation in sell
        /// values.
        /// </summary>
        public ProjectSummaryResponseModel GetProjectSummary(ProjectSummaryRequestModel requestModel)
        {
            Log.Verbose("{name}.GetProjectSummaryInformation Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            // The repositories are assumed to return non-null aggregates, as their results are
            // dereferenced without checks.
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectIdValue);
            var marginResults = _marginResultsRepository.GetForRead(projectIdValue);
            // Only the margins returned here are turned into ProjectMargins entries, one per
            // enabled margin.
            var enabledMargins = _marginSettingsRepository.GetForRead(projectIdValue).ProjectMarginSettings.GetEnabledMargins();
            // The active scenario is fetched through the scenario query service. The
            // null-conditional chain below tolerates a null result at any level.
            var activeScenario = _cashFlowScenarioQueryDomainService.GetActiveScenario(
                new RequestBase<GetActiveCashFlowScenarioRequest>(new GetActiveCashFlowScenarioRequest{ProjectId = projectIdValue}, null));
            // When there is no active scenario or no escalation options, the escalation flag falls
            // back to false, so the figures without escalation are used.
            var isIncludeEscalation = activeScenario?.ActiveCashFlowScenario?.ScenarioOptions?.EscalationOptions?.IsEscalationIncludedInSellValues ?? false;
            var projectCosts = estimatedCosts.ProjectEstimatedCosts;
            var projectMarginResults = marginResults.ProjectMarginResults;
            // The Overall and Corporate totals are computed by id from the margin results,
            // separately from the per-margin entries built from the enabled settings.
            var overallMarginTotal = projectMarginResults.CalculateTotalMargin(MarginConstants.Overall.Id);
            var corporateMarginTotal = projectMarginResults.CalculateTotalMargin(MarginConstants.Corporate.Id);
            // One summary entry is built for each enabled margin setting, in the order of the
            // enabled list.
            var projectMargins=  enabledMargins.Select(item => ProjectSummaryMarginModel.Create(item, projectMarginResults)).ToArray();

            // In every breakdown below, Total comes from the project-level field as stored, while
            // the five type values are read from ResourceTypeCosts by type, with a null becoming
            // 0. Total is not recomputed from the five. When isIncludeEscalation is true,
            // ProjectTotalWithTax is the sum of the two escalation figures; for example, a total
            // of 1000 plus tax of 100 gives 1100. When it is false, the stored ProjectTotalWithTax
            // is used.
            var response = new ProjectSummaryResponseModel
            {
                ProjectId = requestModel.ProjectId,
                ProjectSummaryInformation = new ProjectSummaryInformationModel
                {
                    DirectTotal = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.DirectTotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].DirectTotal ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].DirectTotal ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].DirectTotal ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].DirectTotal ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].DirectTotal ?? decimal.Zero
                    },
                    DirectTotalIncludingEscalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.DirectTotalIncludingEscalation,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].DirectTotalIncludingEscalation ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].DirectTotalIncludingEscalation ?? decimal.Zero
                    },
                    OverheadTotal = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.OverheadTotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].OverheadTotal ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].OverheadTotal ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].OverheadTotal ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].OverheadTotal ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].OverheadTotal ?? decimal.Zero
                    },
                    OverheadTotalIncludingEscalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.OverheadTotalIncludingEscalation,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].OverheadTotalIncludingEscalation ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].OverheadTotalIncludingEscalation ?? decimal.Zero
                    },
                    RiskAndOpportunities = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.RiskAndOpportunitiesTotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].RiskAndOpportunitiesTotal ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].RiskAndOpportunitiesTotal ?? decimal.Zero
                    },
                    PremarginAdjustments = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.PremarginAdjustmentsTotal,
                        Labour =  projectCosts.ResourceTypeCosts[ResourceType.Labour].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Material =  projectCosts.ResourceTypeCosts[ResourceType.Material].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Plant =  projectCosts.ResourceTypeCosts[ResourceType.Plant].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Subcontract =  projectCosts.ResourceTypeCosts[ResourceType.Subcontract].PremarginAdjustmentsTotal ?? decimal.Zero,
                        Other =  projectCosts.ResourceTypeCosts[ResourceType.Other].PremarginAdjustmentsTotal ?? decimal.Zero
                    },
                    DirectTotalWithSellRates = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.DirectTotalFromResourcesWithSellRates,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].DirectTotalWithSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].DirectTotalWithSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].DirectTotalWithSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].DirectTotalWithSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].DirectTotalWithSellRates ?? decimal.Zero
                    },
                    DirectTotalWithoutSellRates = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.DirectTotalFromResourcesWithoutSellRates,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].DirectTotalWithoutSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].DirectTotalWithoutSellRates ?? decimal.Zero
                    },
                    OverheadTotalWithSellRates = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.OverheadTotalFromResourcesWithSellRates,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].OverheadTotalWithSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].OverheadTotalWithSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].OverheadTotalWithSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].OverheadTotalWithSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].OverheadTotalWithSellRates ?? decimal.Zero
                    },
                    OverheadTotalWithoutSellRates = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.OverheadTotalFromResourcesWithoutSellRates,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].OverheadTotalWithoutSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].OverheadTotalWithoutSellRates ?? decimal.Zero
                    },
                    DirectEscalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.DirectEscalationTotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].DirectEscalationTotal ?? decimal.Zero,
                        Material =  projectCosts.ResourceTypeCosts[ResourceType.Material].DirectEscalationTotal ?? decimal.Zero,
                        Plant =  projectCosts.ResourceTypeCosts[ResourceType.Plant].DirectEscalationTotal ?? decimal.Zero,
                        Subcontract =  projectCosts.ResourceTypeCosts[ResourceType.Subcontract].DirectEscalationTotal ?? decimal.Zero,
                        Other =  projectCosts.ResourceTypeCosts[ResourceType.Other].DirectEscalationTotal ?? decimal.Zero
                    },
                    OverheadEscalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.OverheadEscalationTotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].OverheadEscalationTotal ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].OverheadEscalationTotal ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].OverheadEscalationTotal ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].OverheadEscalationTotal ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].OverheadEscalationTotal ?? decimal.Zero
                    },
                    Escalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.TotalEscalation,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].TotalEscalation ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].TotalEscalation ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].TotalEscalation ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].TotalEscalation ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].TotalEscalation ?? decimal.Zero
                    },
                    EstimatedSubtotal = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.Subtotal,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].Subtotal ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].Subtotal ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].Subtotal ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].Subtotal ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].Subtotal ?? decimal.Zero
                    },
                    EstimatedTotal = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.Total,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].Total ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].Total ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].Total ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].Total ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].Total ?? decimal.Zero
                    },
                    EstimatedTotalWithSell = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.TotalWithSell,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].TotalWithSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].TotalWithSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].TotalWithSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].TotalWithSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].TotalWithSellRates ?? decimal.Zero
                    },
                    EstimatedTotalWithoutSell = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.TotalWithoutSell,
                        Labour =  projectCosts.ResourceTypeCosts[ResourceType.Labour].TotalWithoutSellRates ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].TotalWithoutSellRates ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].TotalWithoutSellRates ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].TotalWithoutSellRates ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].TotalWithoutSellRates ?? decimal.Zero
                    },
                    EstimatedTotalIncludingEscalation = new ProjectSummaryResourceTypeValues
                    {
                        Total = projectCosts.TotalIncludingEscalation,
                        Labour = projectCosts.ResourceTypeCosts[ResourceType.Labour].TotalIncludingEscalation ?? decimal.Zero,
                        Material = projectCosts.ResourceTypeCosts[ResourceType.Material].TotalIncludingEscalation ?? decimal.Zero,
                        Plant = projectCosts.ResourceTypeCosts[ResourceType.Plant].TotalIncludingEscalation ?? decimal.Zero,
                        Subcontract = projectCosts.ResourceTypeCosts[ResourceType.Subcontract].TotalIncludingEscalation ?? decimal.Zero,
                        Other = projectCosts.ResourceTypeCosts[ResourceType.Other].TotalIncludingEscalation ?? decimal.Zero
                    },
                    MarginTotal = projectMarginResults.MarginTotal,
                    MarginTotalFromResourcesWithSellRates = projectMarginResults.MarginTotalFromResourcesWithSellRates,
                    BasicContractValue = projectMarginResults.BasicContractValue,
                    TaxAmount = isIncludeEscalation
                        ? projectMarginResults.TaxAmountWithEscalation
                        : projectMarginResults.TaxAmount,
                    ProjectTotal = isIncludeEscalation
                        ? projectMarginResults.ProjectTotalWithEscalation
                        : projectMarginResults.ProjectTotal,
                    ProjectTotalWithTax = isIncludeEscalation
                        ? projectMarginResults.ProjectTotalWithEscalation +
                          projectMarginResults.TaxAmountWithEscalation
                        : projectMarginResults.ProjectTotalWithTax,
                    FixedMargin = projectMarginResults.FixedMargin,
                    ProvisionalSumsMargin = projectMarginResults.ProvisionalSumsMargin,
                    RiskAndOpportunitiesMargin = projectMarginResults.RiskAndOpportunitiesMargin,
                    PremarginAdjustmentsMargin = projectMarginResults.PremarginAdjustmentsMargin,
                    PostmarginAdjustment = projectMarginResults.PostmarginAdjustment,
                    OverallMargin = overallMarginTotal,
                    CorporateMargin = corporateMarginTotal,
                    ProjectMargins = projectMargins,
                    DirectSpecificMargin = projectMarginResults.DirectSpecificMargin,
                    DirectMarginFromResourcesWithSellRates = projectMarginResults.DirectMarginFromResourcesWithSellRates,
                    DirectMarginFromResourcesWithoutSellRates = projectMarginResults.DirectMarginFromResourcesWithoutSellRates,
                    OverheadMarginFromResourcesWithSellRates = projectMarginResults.OverheadMarginFromResourcesWithSellRates,
                    OverheadMarginFromResourcesWithoutSellRates = projectMarginResults.OverheadMarginFromResourcesWithoutSellRates,
                    OverheadSpecificMargin = projectMarginResults.OverheadSpecificMargin
                }
            };

            return response;
        }

        /// <summary>
        /// Single-project resources query. It returns 404 when the schedule query service does not
        /// return the project. Otherwise it splits the project's filtered resources into base and
        /// group lists, as GetResources does, using this schedule's resource names for group usage.
        /// </summary>
        public ResourcesResponseModel GetProjectResources(ResourcesRequestModel requestModel)
        {
            Log.Verbose("{name}.GetResourcesForProject Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            // The project is looked up through the schedule query service, and the Project
            // returned here is what GetUserColumnsForProject reads the resource user columns from.
            var project = _projectScheduleQueryDomainService.GetProjects(new[] {projectIdValue}).FirstOrDefault();

            if (project == null)
            {
                return ResponseExtensions.CreateErrorResponse<ResourcesResponseModel>(
                    ApiQueryResources.ProjectNotFoundErrorTitle,
                    ApiQueryResources.ProjectNotFoundErrorDescription,
                    projectIdValue,
                    HttpStatusCode.NotFound);
            }

            // project cannot be null here because of the early return above, so the fallback
            // branch never runs.
            var resourceUserColumnsById = project != null
                ? GetUserColumnsForProject(project)
                : new Dictionary<Guid, ResourceUserColumnDto>();

            // Read without a null check. Both GetResourceNamesById and GetFilteredResources
            // dereference it.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectIdValue);

            var resourcesNamesById = resourceSchedule.GetResourceNamesById();

            // Filter has already materialised the result as an array, so the Any and Where calls
            // below do not rerun the filters.
            var resourceDtos = GetFilteredResources(projectIdValue, requestModel, resourceSchedule);

            var model = new ResourcesResponseModel
            {
                ProjectId = requestModel.ProjectId,
                BaseResourceResponseModelList = resourceDtos.Any(i => i.ResourceType != ResourceType.Group)
                    ? resourceDtos.Where(i => i.ResourceType != ResourceType.Group)
                        .Select(i => BuildBaseResourceResponseModel(i, resourceUserColumnsById)).ToArray()
                    : null,
                GroupResourceResponseModelList = resourceDtos.Any(i => i.ResourceType == ResourceType.Group)
                    ? resourceDtos.Where(i => i.ResourceType == ResourceType.Group)
                        .Select(i => BuildGroupResourceResponseModel(i, resourcesNamesById, resourceUserColumnsById)).ToArray()
                    : null
            };

            return model;
        }

        /// <summary>
        /// Reads, filters and maps one project's spread results. There is no existence check, and
        /// ProjectId in the response comes from the spread-results aggregate rather than from the
        /// request.
        /// </summary>
        public SpreadResultsResponseModel GetProjectSpreadResults(SpreadResultsRequestModel requestModel)
        {
            Log.Verbose("{name}.GetSpreadResultsForProject Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;
            var spreadResults = _spreadResultsRepository.GetForRead(projectIdValue);
            var results = GetFilteredSpreadResultItems(projectIdValue, spreadResults, requestModel);

            var response = new SpreadResultsResponseModel
            {
                ProjectId = spreadResults.Id,
                SpreadResultResponseModelList = results.Select(BuildSpreadResultResponseModel).ToArray()
            };

            return response;
        }

        /// <summary>
        /// For the requested quantities-over-time scenario, returns one entry per direct cost
        /// activity and one per overhead cost activity. Each entry names its allocated schedule
        /// item, that item's quantity, and its quantity for each period. The checks run in order: a
        /// missing scenario id gives 400, an unknown scenario gives 404, and a scenario with
        /// another calculation method gives 400.
        /// </summary>
        public CashFlowQuantitiesOverTimeResponseModel GetCashFlowScenarioQuantitiesOverTime(
            CashFlowQuantitiesOverTimeRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCashFlowQuantitiesOverTimeForScenario Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;
            // The scenario id is checked before any repository read, so a missing id costs no data
            // access and returns 400.
            if (requestModel.ScenarioId == null)
            {
                return ResponseExtensions.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
                    ApiQueryResources.NoScenarioIdErrorTitle,
                    ApiQueryResources.NoScenarioIdErrorDescription,
                    projectIdValue,
                    HttpStatusCode.BadRequest);
            }

            // The null case returned above, so Value cannot throw here.
            var scenarioId = requestModel.ScenarioId.Value;

            // Scenarios are searched only within this project's settings, so a scenario id that is
            // not among them is reported as not found.
            var scenario = _cashFlowScenariosRepository.GetForRead(projectIdValue).Scenarios
                .FirstOrDefault(sc => sc.Id == scenarioId);

            if (scenario == null)
            {
                return ResponseExtensions.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
                    ApiQueryResources.ScenarioNotFoundErrorTitle,
                    ApiQueryResources.ScenarioNotFoundErrorDescription,
                    requestModel.ProjectId,
                    HttpStatusCode.NotFound);
            }

            // Only quantities-over-time scenarios carry per-period activity quantities. Any other
            // calculation method is rejected with 400 instead of returning empty series.
            if (scenario.CalculationMethod != CashFlowCalculationMethod.QuantitiesOverTime)
            {
                return ResponseExtensions.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
                    ApiQueryResources.NotQuantitiesOverTimeErrorTitle,
                    ApiQueryResources.NotQuantitiesOverTimeErrorDescription,
                    requestModel.ProjectId,
                    HttpStatusCode.BadRequest);
            }

            // Item quantities are keyed by schedule item id, so
            // BuildCashFlowQuantitiesOverTimeItemResponseModel can look up the quantity of the
            // item allocated to each activity.
            var directCostItems = _directCostScheduleRepository.GetForRead(projectIdValue).ItemsById.Values
                .ToDictionaryWithCapacity(i => i.Id, i => i.Quantity);

            // Overhead quantities are kept in a separate map because overhead activities are
            // resolved only against overhead schedule items.
            var overheadCostItems = _overheadCostScheduleRepository.GetForRead(projectIdValue).ItemsById.Values
                .ToDictionaryWithCapacity(i => i.Id, i => i.Quantity);

            // The DTO exposes the scenario's activities grouped by ActivityType, and the two
            // groups used below are picked from it.
            var scenarioDto = new CashFlowScenarioDto(scenario);

            // FirstOrDefault may return null for a scenario that has no direct-cost or
            // overhead-cost activity group. The dereference of Activities below has no guard
            // against that.
            var directCostsActivity = scenarioDto.Activities.FirstOrDefault(a => a.ActivityType == ActivityType.DirectCosts);
            var overheadCostsActivity =
                scenarioDto.Activities.FirstOrDefault(a => a.ActivityType == ActivityType.OverheadCosts);

            // Each activity is mapped to the first key of its allocations. Only one cost item per
            // activity is assumed, and an activity with no allocation throws here.
            var directCostItemIdByActivityId = directCostsActivity.Activities
                .ToDictionaryWithCapacity(i => i.Id,
                    i => i.DirectCostAllocations.Keys.First());

            var overheadCostItemIdByActivityId = overheadCostsActivity.Activities
                .ToDictionaryWithCapacity(i => i.Id,
                    i => i.OverheadCostAllocations.Keys.First());

            var response = new CashFlowQuantitiesOverTimeResponseModel { ProjectId = requestModel.ProjectId };

            // Entries follow the order of the activities inside the group. Each one is built by
            // BuildCashFlowQuantitiesOverTimeItemResponseModel from the quantity map and the
            // activity-to-item map of the matching cost type.
            response.DirectCostItems = directCostsActivity.Activities.Select(act =>
                BuildCashFlowQuantitiesOverTimeItemResponseModel(act, directCostItems, directCostItemIdByActivityId)).ToArray();

            response.OverheadCostItems = overheadCostsActivity.Activities.Select(act =>
                BuildCashFlowQuantitiesOverTimeItemResponseModel(act, overheadCostItems, overheadCostItemIdByActivityId)).ToArray();

            return response;
        }

        /// <summary>
        /// Returns the stored daily resource quantities, grouped per schedule item and, within each
        /// item, per resource. It answers 400 when no scenario is active or when no daily results
        /// are stored.
        /// </summary>
        public CashFlowResourceUsagePerItemPerDayResponseModel GetProjectCashFlowResourceUsagePerItemPerDay(
            CashFlowResourceUsagePerItemPerDayRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCashFlowResourceUsagePerItemPerDayForProject Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            // The scenario settings are read here only to find whether any scenario is active.
            var scenarioSettings = _cashFlowScenariosRepository.GetForRead(projectIdValue);

            // Only the first scenario flagged active is considered. The usage results read below
            // are per project and are not tied to this scenario's id.
            var activeScenario = scenarioSettings.Scenarios.FirstOrDefault(s => s.IsActive);

            if (activeScenario == null)
            {
                return ResponseExtensions.CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(
                    ApiQueryResources.NoActiveScenarioErrorTitle,
                    ApiQueryResources.NoActiveScenarioErrorDescription,
                    requestModel.ProjectId,
                    HttpStatusCode.BadRequest);
            }

            // Names are loaded before the usage is flattened because each flattened row looks its
            // resource name up in this map.
            var resourceNamesById = _resourceScheduleRepository.GetForRead(projectIdValue).GetResourceNamesById();

            var cashFlowResults = _cashFlowResourceUsageRepository.GetForRead(projectIdValue);

            // An empty usage store is reported as a 400 rather than as an empty item list, so
            // clients can tell "not yet calculated" apart from "no usage".
            if (cashFlowResults.ItemsById.None())
            {
                return ResponseExtensions.CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(
                    ApiQueryResources.NoDailyResultsErrorTitle,
                    ApiQueryResources.NoDailyResultsErrorDescription,
                    requestModel.ProjectId,
                    HttpStatusCode.BadRequest);
            }

            // Flattens the daily results into one row per day, schedule item and resource, then
            // groups the rows by schedule item. The resourceNamesById lookup throws if the usage
            // mentions a resource id that is missing from the resource schedule.
            var resourceUsagePerItemPerDay = cashFlowResults.ItemsById.Values
                .SelectMany(dailyResult => dailyResult.ActivityResultsByActivityId.Values.SelectMany(ar =>
                    ar.ItemResultsByItemId.Values.Select(itemResult => new
                        { PeriodEndDate = dailyResult.PeriodEndDate, ScheduleItemId = itemResult.ScheduleItemId, ResourceUsage = itemResult.ResourceUsage })))
                .SelectMany(resultPerDay => resultPerDay.ResourceUsage.ResourceQuantities.Select(resource => new
                {
                    PeriodEndDate = resultPerDay.PeriodEndDate,
                    ScheduleItemId = resultPerDay.ScheduleItemId,
                    ResourceId = resource.Key,
                    ResourceName = resourceNamesById[resource.Key],
                    ResourceQuantity = resource.Value
                })).GroupBy(ru => ru.ScheduleItemId);

            // Produces one response item per schedule item id. Within an item, rows that share a
            // resource id and name are merged into one ResourceUsagePerDay entry.
            var response = new CashFlowResourceUsagePerItemPerDayResponseModel { ProjectId = requestModel.ProjectId };

            // Tuple<Guid, string> compares by value, so rows for the same resource from different
            // days fall into one group, and each row adds one DateQuantity. For example, resource
            // R used by item X on three days yields one entry for R with three date quantities.
            response.Items = resourceUsagePerItemPerDay.Select(ru => new CashFlowResourceUsagePerItemPerDayItemResponseModel
                {
                    ItemId = ru.Key,
                    ResourceUsagePerDay = ru.GroupBy(i => new Tuple<Guid, string>(i.ResourceId, i.ResourceName))
                        .Select(k => new CashFlowResourceUsagePerDayResponseModel
                        {
                            ResourceId = k.Key.Item1,
                            ResourceName = k.Key.Item2,
                            DateQuantities = k.Select(dq => new DateQuantityResponseModel
                            {
                                PeriodStartDate = dq.PeriodEndDate,
                                Quantity = dq.ResourceQuantity
                            })
                                .ToArray()
                        }).ToArray()
                })
                .ToArray();

            return response;
        }

        /// <summary>
        /// Maps each of the project's scenarios, as a CashFlowScenarioDto, through the filters and
        /// into a response model. Whether a scenario is active plays no part here, and an empty
        /// scenario list gives an empty array.
        /// </summary>
        public CashFlowScenariosResponseModel GetProjectCashFlowScenarios(CashFlowScenariosRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCashFlowScenariosForProject Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            var cashFlowScenariosSettings = _cashFlowScenariosRepository.GetForRead(projectIdValue);
            var results = GetFilteredCashFlowScenarios(requestModel, cashFlowScenariosSettings);

            var response = new CashFlowScenariosResponseModel { ProjectId = requestModel.ProjectId };

            // The method group keeps the filtered order, producing one response model per
            // surviving scenario.
            response.Scenarios = results.Select(BuildCashFlowScenarioResponseModel).ToArray();

            return response;
        }

        /// <summary>
        /// Returns every code set of the project as DTOs. Unlike the three code-set report queries
        /// below, it applies no filter and makes no pending-calculation check.
        /// </summary>
        public CodeSetsResponseModel GetProjectCodeSets(ProjectRequestModel requestModel)
        {
            Log.Verbose("{name}.GetProjectCodeSets Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            var codeSetDtos = _codeSetQueryDomainService.GetAllCodeSetDtosForProject(projectIdValue);

            return new CodeSetsResponseModel(projectIdValue, codeSetDtos);
        }

        /// <summary>
        /// Returns the code list of one code set. The checks run in order: an invalid code-set id
        /// gives 400, a scheduled calculation gives 202 after starting it, and a report with a
        /// Guid.Empty id gives 404. Otherwise the report is wrapped in the response.
        /// </summary>
        public CodeSetCodesResponseModel GetCodeSetCodes(CodeSetRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCodeSetCodes Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            // A null or Guid.Empty code-set id is rejected before the calculation check, so no
            // calculation is ever scheduled for an empty id.
            if (requestModel.CodeSetId == null || requestModel.CodeSetId == Guid.Empty)
            {
                return ResponseExtensions.CreateErrorResponse<CodeSetCodesResponseModel>(
                    ApiQueryResources.NoCodeSetIdErrorTitle,
                    ApiQueryResources.NoCodeSetIdErrorDescription,
                    projectIdValue,
                    HttpStatusCode.BadRequest);
            }

            // Both the null and the Guid.Empty cases returned above, so this is a real code-set
            // id.
            var codeSetId = requestModel.CodeSetId.Value;

            // The pending-calculation check comes before the report read. Reversing the order
            // would return a report built from results that are about to be recalculated.
            if (IsCalculatingCodeSet<CodeSetCodesResponseModel>(projectIdValue, codeSetId, out var errorResponse))
            {
                return errorResponse;
            }

            // The predicate picks the code set with the requested id from the project's code sets.
            var report = _reportDomainService.GetCodeSet(projectIdValue, cs => cs.Id == codeSetId);

            // The report service signals "not found" through a Guid.Empty id rather than null.
            // That case is turned into a 404 that carries the requested code-set id.
            return report.Id == Guid.Empty
                ? CodeSetNotFoundErrorResponse<CodeSetCodesResponseModel>(codeSetId, projectIdValue)
                : new CodeSetCodesResponseModel(projectIdValue, report);
        }

        /// <summary>
        /// Uses the same check order as GetCodeSetCodes. It produces the item summary report, with
        /// group resource usage accumulated only up to the normalised nesting level.
        /// </summary>
        public CodeSetItemSummaryResponseModel GetCodeSetCodeItemSummary(CodeSetItemSummaryRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCodeSetCodeItemSummary Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            if (requestModel.CodeSetId == null || requestModel.CodeSetId == Guid.Empty)
            {
                return ResponseExtensions.CreateErrorResponse<CodeSetItemSummaryResponseModel>(
                    ApiQueryResources.NoCodeSetIdErrorTitle,
                    ApiQueryResources.NoCodeSetIdErrorDescription,
                    projectIdValue,
                    HttpStatusCode.BadRequest);
            }

            var codeSetId = requestModel.CodeSetId.Value;

            // A null, zero or negative level becomes 0. For example, null gives 0, -2 gives 0 and
            // 3 stays 3. The null case works because a lifted comparison with null is false.
            var maximumNestingLevel = requestModel.MaxGroupResourceUsageAccumulationLevel > 0
                ? requestModel.MaxGroupResourceUsageAccumulationLevel.Value
                : 0;

            if (IsCalculatingCodeSet<CodeSetItemSummaryResponseModel>(projectIdValue, codeSetId, out var errorResponse))
            {
                return errorResponse;
            }

            // A new FormattingDto is passed with its default values.
            var report = _reportDomainService.GetCodeSetItemSummaryReport(projectIdValue, codeSetId,
                maximumNestingLevel, new FormattingDto(), false);

            return report.Id == Guid.Empty ?
                CodeSetNotFoundErrorResponse<CodeSetItemSummaryResponseModel>(codeSetId, projectIdValue)
                : new CodeSetItemSummaryResponseModel(projectIdValue, report);
        }

        /// <summary>
        /// Uses the same check order as GetCodeSetCodes and returns the resources report for the
        /// code set.
        /// </summary>
        public CodeSetResourcesResponseModel GetCodeSetCodeResources(CodeSetRequestModel requestModel)
        {
            Log.Verbose("{name}.GetCodeSetCodeResources Called", GetType().Name);

            var projectIdValue = requestModel.ProjectId!.Value;

            if (requestModel.CodeSetId == null || requestModel.CodeSetId == Guid.Empty)
            {
                return ResponseExtensions.CreateErrorResponse<CodeSetResourcesResponseModel>(
                    ApiQueryResources.NoCodeSetIdErrorTitle,
                    ApiQueryResources.NoCodeSetIdErrorDescription,
                    projectIdValue,
                    HttpStatusCode.BadRequest);
            }

            var codeSetId = requestModel.CodeSetId.Value;

            if (IsCalculatingCodeSet<CodeSetResourcesResponseModel>(projectIdValue, codeSetId, out var errorResponse))
            {
                return errorResponse;
            }

            var report = _reportDomainService.GetCodeSetResourcesReportDto(projectIdValue, codeSetId, false);

            return report.Id == Guid.Empty
                ? CodeSetNotFoundErrorResponse<CodeSetResourcesResponseModel>(codeSetId, projectIdValue)
                : new CodeSetResourcesResponseModel(projectIdValue, report);
        }

        /// <summary>
        /// Builds the shared 404 for the three code-set queries, with the code-set id both in the
        /// description and in the CodeSetId field.
        /// </summary>
        private static T CodeSetNotFoundErrorResponse<T>(Guid codeSetId, Guid projectId)
            where T : CodeSetResponseModelBase, new()
        {
            // The description resource is formatted with the code-set id, and projectId is passed
            // to the error helper as in the other error cases.
            var response = ResponseExtensions.CreateErrorResponse<T>(
                ApiQueryResources.CodeSetNotFoundTitle,
                ApiQueryResources.CodeSetNotFoundDescription.FormatWith(codeSetId),
                projectId,
                HttpStatusCode.NotFound);

            // Constraining T to CodeSetResponseModelBase is what makes CodeSetId settable here on
            // any of the three response types.
            response.CodeSetId = codeSetId;

            return response;
        }

        /// <summary>
        /// Returns true, with a 202 Accepted response in errorResponse, only when the calculation
        /// service reports a code-set calculation already scheduled for this code set. In that case
        /// it starts the calculation instead of building a report from stale data. When nothing is
        /// scheduled it returns false and leaves errorResponse null, so the caller goes on to read
        /// the report.
        /// </summary>
        private bool IsCalculatingCodeSet<T>(Guid projectId, Guid codeSetId, out T errorResponse) where T : CodeSetResponseModelBase, new()
        {
            // An out parameter must be assigned on every path, and null marks the case where
            // nothing is scheduled.
            errorResponse = null;
            // This blocks on .Result, so the calling thread waits for the scheduled-calculation
            // check to finish.
            if (!_calculationDomainService.HasScheduledCalculation(projectId,
                    new HasScheduledCalculationsRequest
                    {
                        CalculationType = ScheduledCalculationType.CodeAllocation, Id = codeSetId
                    }).Result)
            {
                return false;
            }

            // The calculation is invoked and committed before the response is returned, so a
            // client that retries later finds the results already recalculated. Without the commit
            // the calculation work would not be persisted by this query.
            _calculationDomainService.InvokeCalculations(projectId,
                new[]
                {
                    new CalculationDto(ScheduledCalculationType.CodeAllocation, new List<Guid>(1) { codeSetId })
                });

            _unitOfWork.Commit();

            // The status is Accepted (202) even though the response is built with the
            // error-response helper. The title and message are literal text here rather than
            // resource strings.
            errorResponse = ResponseExtensions.CreateErrorResponse<T>(
                "Code Set Calculation Required",
                $"Code Set {codeSetId} is calculating, please try again shortly.",
                projectId,
                HttpStatusCode.Accepted);
            // The code-set id is set on the error response so the client can tell which code set
            // to poll for.
            errorResponse.CodeSetId = codeSetId;
            return true;
        }

        /// <summary>
        /// Both dictionary lookups throw KeyNotFoundException if the activity id or its allocated
        /// item id is missing. A period with a null quantity is reported as 0.
        /// </summary>
        private QuantitiesOverTimeItemResponseModel BuildCashFlowQuantitiesOverTimeItemResponseModel(ActivityDto act,
            Dictionary<Guid, decimal?> itemQuantitiesById, Dictionary<Guid, Guid> itemIdByActivityId)
        {
            // For example, activity A allocated to item X, with item quantity 12 and period
            // quantities {d1: 3, d2: null}, gives Id X, Quantity 12 and DateQuantities [d1: 3, d2:
            // 0]. Quantity keeps the item's nullable value, so a null item quantity stays null.
            var responseModel = new QuantitiesOverTimeItemResponseModel
            {
                Id = itemIdByActivityId[act.Id],
                Quantity = itemQuantitiesById[itemIdByActivityId[act.Id]],
                DateQuantities = act.Quantities.Select(dq => new DateQuantityResponseModel
                {
                    PeriodStartDate = dq.Key,
                    Quantity = dq.Value.GetValueOrDefault()
                }).ToArray()
            };

            return responseModel;
        }

        /// <summary>
        /// Enum fields are converted with ToDescription, so the response carries their descriptions
        /// rather than enum names. The dates and the active flag are copied as they are.
        /// </summary>
        private CashFlowScenarioResponseModel BuildCashFlowScenarioResponseModel(
            CashFlowScenarioDto scenarioDto)
        {
            var model = new CashFlowScenarioResponseModel
            {
                Name = scenarioDto.Name,
                Id = scenarioDto.Id,
                Description = scenarioDto.Description,
                ActivitySource = scenarioDto.ActivitySource.ToDescription(),
                CalculationMethod = scenarioDto.CalculationMethod.ToDescription(),
                FinishDate = scenarioDto.FinishDate,
                StartDate = scenarioDto.StartDate,
                IsActive = scenarioDto.IsActive,
                PeriodLength = scenarioDto.PeriodLength.ToDescription()
            };

            return model;
        }

        /// <summary>
        /// The user-column indexers throw if an item holds a value for a column that is no longer
        /// defined on the project. The resource-level mapping in GetUserDefinedColumnValues
        /// tolerates that case instead.
        /// </summary>
        private DirectCostItemResponseModel BuildDirectCostItemResponseModel(
            DirectCostScheduleItemDto i, Guid projectIdValue,
            Dictionary<Guid, Dictionary<Guid, string>> cachedResources,
            Dictionary<Guid, ProjectUserColumnDto> userColumnsById)
        {
            // IsTopLevelItem is true only when EffectiveParentId is Guid.Empty. ResourceUsage
            // names come from GetResourcesForProject, which reads the resource schedule for the
            // first item of a project and serves later items from cachedResources.
            var model = new DirectCostItemResponseModel
            {
                Description = i.Description,
                Id = i.Id,
                EstimatedQuantity = i.EstimatedQuantity,
                EstimatedRate = i.EstimatedRate,
                EstimatedTotal = i.EstimatedTotal,
                Formula = i.Formula,
                ItemNumber = i.ItemNumber,
                LineNumber = i.LineNumber,
                Quantity = i.Quantity,
                ResourceId = i.ResourceId,
                ResourceName = i.ResourceName,
                Unit = i.Unit,
                IsEffectivelyExcluded = i.IsEffectivelyExcluded,
                ResourceUsage = i.ResourceUsage.ToResourceUsageResponseModel(
                    GetResourcesForProject(projectIdValue, cachedResources)),
                IsTopLevelItem = i.EffectiveParentId == Guid.Empty,
                UserDefinedColumns = i.UserColumnValues.Select(
                    ucv => new UserDefinedColumnResponseModel
                    {
                        UserDefinedColumnName = userColumnsById[ucv.Key].Name,
                        UserDefinedColumnReference = userColumnsById[ucv.Key].Reference,
                        UserDefinedColumnValue = ucv.Value
                    }).ToArray()
            };

            return model;
        }

        /// <summary>
        /// Builds a backslash-separated path from the outermost known ancestor down to this folder.
        /// For example, with folders A &gt; B &gt; C it returns "A\B\C". Recursion stops at the
        /// root folder id or at a parent that is not in the collection. A parent loop in the data
        /// would recurse until the stack overflows.
        /// </summary>
        private static string BuildFolderPath(IProjectFolder folder, ProjectFolders projectFolders)
        {
            var folderName = folder.Name;
            // For example, if folder C's parent id is not found in the collection, the result is
            // just "C" rather than an error.
            if (folder.ParentId == ProjectFolder.RootFolderId || !projectFolders.TryGetValue(folder.ParentId, out var parentFolder))
            {
                return folderName;
            }

            // The literal "\\" is a single backslash character, placed between the parent's path
            // and this folder's name.
            return BuildFolderPath(parentFolder, projectFolders) + "\\" + folderName;
        }

        /// <summary>
        /// Result and usage fields are null-conditional because a group resource may have no
        /// calculated result. Usage values then default to 0 and the rate fields to null.
        /// </summary>
        private GroupResourceResponseModel BuildGroupResourceResponseModel(ResourceDto i, Dictionary<Guid, string> allItems,
            Dictionary<Guid, ResourceUserColumnDto> resourceUserColumnsById)
        {
            // ProjectSource becomes an empty string when absent, and ResourceType and State are
            // sent as enum names through ToString. The names in ResourceUsage come from allItems,
            // the resource names of the schedule being mapped.
            var model = new GroupResourceResponseModel
            {
                Id = i.Id,
                Name = i.Name,
                Code = i.Code,
                Description = i.Description,
                Folder = i.ResourceFolderPath,
                Unit = i.Unit,
                ResourceType = i.ResourceType.ToString(),
                State = i.State.ToString(),
                AutomaticFormula = i.AutomaticFormula,
                BaseQuantity = i.BaseQuantity,
                UseInProject = i.ResourceUseInProject?.UseInProject ?? decimal.Zero,
                ValueInProject = i.ResourceUseInProject?.ValueInProject ?? decimal.Zero,
                ProjectSource = i.ProjectSource is { } ? i.ProjectSource.ProjectName : string.Empty,
                CalculatedRate = i.ResourceResult?.CalculatedRate,
                RateLastChanged = i.ResourceResult?.RateLastChanged?.DateTime,
                ResourceUsage = i.ResourceResult?.ResourceUsage.ToResourceUsageResponseModel(allItems),
                UserDefinedColumnValues = GetUserDefinedColumnValues(i.UserColumnValues, resourceUserColumnsById)
            };

            return model;
        }

        private OverheadCostItemResponseModel BuildOverheadCostItemResponseModel(OverheadCostScheduleItemDto i, Guid projectIdValue,
            Dictionary<Guid, Dictionary<Guid, string>> cachedResources,
            Dictionary<Guid, ProjectUserColumnDto> userColumnsById)
        {
            // Mirrors the direct cost item mapping field for field. This includes the top-level
            // rule, the cached resource names, and the user-column lookups, which expect every
            // column id to be defined on the project.
            var model = new OverheadCostItemResponseModel
            {
                Description = i.Description,
                Id = i.Id,
                EstimatedQuantity = i.EstimatedQuantity,
                EstimatedRate = i.EstimatedRate,
                EstimatedTotal = i.EstimatedTotal,
                Formula = i.Formula,
                ItemNumber = i.ItemNumber,
                LineNumber = i.LineNumber,
                Quantity = i.Quantity,
                ResourceId = i.ResourceId,
                ResourceName = i.ResourceName,
                Unit = i.Unit,
                IsEffectivelyExcluded = i.IsEffectivelyExcluded,
                IsTopLevelItem = i.EffectiveParentId == Guid.Empty,
                ResourceUsage = i.ResourceUsage.ToResourceUsageResponseModel(
                    GetResourcesForProject(projectIdValue, cachedResources)),
                UserDefinedColumns = i.UserColumnValues.Select(
                    ucv => new UserDefinedColumnResponseModel
                    {
                        UserDefinedColumnName = userColumnsById[ucv.Key].Name,
                        UserDefinedColumnReference = userColumnsById[ucv.Key].Reference,
                        UserDefinedColumnValue = ucv.Value
                    }).ToArray()
            };

            return model;
        }

        private SpreadResultResponseModel BuildSpreadResultResponseModel(SpreadCalculationItemResultDto dto)
        {
            // The six spread pools start as new SpreadPoolValues objects and are filled
            // afterwards. A pool that is null in the DTO therefore still appears in the response
            // with default values rather than as null.
            var model = new SpreadResultResponseModel()
            {
                Id = dto.Id,
                Description = dto.Description,
                LineNumber = dto.LineNumber,
                ItemNumber = dto.ItemNumber,
                Quantity = dto.Quantity,
                Formula = dto.Formula,
                EstimatedTotal = dto.EstimatedTotal,
                EstimatedRate = dto.EstimatedRate,
                SellRate = dto.SellRate,
                SellTotal = dto.SellTotal,
                Unit = dto.Unit,
                EffectiveMarkup = dto.EffectiveMarkup,
                HiddenItemSpread = new SpreadPoolValues(),
                MarginSpread = new SpreadPoolValues(),
                OverheadSpread = new SpreadPoolValues(),
                PostMarginAdjustmentSpread = new SpreadPoolValues(),
                PreMarginAdjustmentSpread = new SpreadPoolValues(),
                RiskAndOpportunitySpread = new SpreadPoolValues(),
                IsHiddenScheduleItem = dto.IsHiddenScheduleItem,
                ItemState = dto.ItemState.ToString(),
                LockedSellRate = dto.LockedSellRate,
                Mode = dto.Mode.ToString(),
                NominationType = dto.NominationType.ToString(),
                NominationValue = dto.NominationValue,
                ReceivesHidden = dto.ReceivesHidden,
                ReceivesMargin = dto.ReceivesMargin,
                ReceivesOverhead = dto.ReceivesOverhead,
                ReceivesPostAdjustment = dto.ReceivesPostAdjustment,
                ReceivesPreAdjustment = dto.ReceivesPreAdjustment,
                ReceivesRiskAndOpportunities = dto.ReceivesRiskAndOpportunities,
                ZeroSellText = dto.ZeroSellText
            };

            // Each call copies one DTO pool into its matching response pool. The six calls touch
            // different objects, so their order does not matter.
            SetSpreadPoolResponseModelValues(model.HiddenItemSpread, dto.HiddenItemSpread);
            SetSpreadPoolResponseModelValues(model.MarginSpread, dto.MarginSpread);
            SetSpreadPoolResponseModelValues(model.OverheadSpread, dto.OverheadSpread);
            SetSpreadPoolResponseModelValues(model.PostMarginAdjustmentSpread, dto.PostMarginAdjustmentSpread);
            SetSpreadPoolResponseModelValues(model.PreMarginAdjustmentSpread, dto.PreMarginAdjustmentSpread);
            SetSpreadPoolResponseModelValues(model.RiskAndOpportunitySpread, dto.RiskAndOpportunitySpread);

            return model;
        }

        /// <summary>
        /// Unlike the group builder, this dereferences ResourceResult and ResourceUseInProject
        /// without a null check. Base resources are therefore expected to always carry both.
        /// </summary>
        private BaseResourceResponseModel BuildBaseResourceResponseModel(ResourceDto i,
            Dictionary<Guid, ResourceUserColumnDto> resourceUserColumnsById)
        {
            // ResourceType and State are sent by name through ToString. RateLastChanged takes the
            // DateTime part of the stored value when one is present, otherwise null.
            var model = new BaseResourceResponseModel
            {
                Id = i.Id,
                Name = i.Name,
                Code = i.Code,
                Description = i.Description,
                Folder = i.ResourceFolderPath,
                Unit = i.Unit,
                ResourceType = i.ResourceType.ToString(),
                State = i.State.ToString(),
                AutomaticFormula = i.AutomaticFormula,
                AppliedFactor = i.AppliedFactor,
                BaseRate = i.BaseRate,
                CurrencyCode = i.CurrencyCode,
                RateAdjustment = i.RateAdjustment,
                ResourceCalculationResult = i.ResourceResult.ResourceCalculationResult,
                SellRate = i.SellRate,
                Supplier = i.Supplier,
                TaxImpost = i.TaxImpost,
                UnitsPerDay = i.UnitsPerDay,
                UseInProject = i.ResourceUseInProject.UseInProject.GetValueOrDefault(decimal.Zero),
                ValueInProject = i.ResourceUseInProject.ValueInProject.GetValueOrDefault(decimal.Zero),
                ProjectSource = i.ProjectSource is { } ? i.ProjectSource.ProjectName : string.Empty,
                CalculatedRate = i.ResourceResult.CalculatedRate,
                RateLastChanged = i.ResourceResult.RateLastChanged?.DateTime,
                UserDefinedColumnValues = GetUserDefinedColumnValues(i.UserColumnValues, resourceUserColumnsById)
            };

            return model;
        }

        /// <summary>
        /// Runs every registered query filter whose metadata matches both the entity type T and the
        /// calvetro request model type, in the order the container enumerates them. Each filter
        /// receives the output of the previous one, so the order of registration can change the
        /// result. With no matching filters the input comes back unchanged as an array.
        /// </summary>
        private T[] Filter<T, TRequestModel>(IEnumerable<T> targets, TRequestModel requestModel)
            where TRequestModel : IRequestModel
        {
            // The items are wrapped as IQueryable<object> so filters for any entity type share one
            // signature. They are cast back to T only after the last filter has run.
            var targetsWrapped = targets.AsQueryable().Cast<object>();
            // Types are compared with ==, so a filter registered for a base class such as
            // CostScheduleItemDto is not picked for DirectCostScheduleItemDto. Only registrations
            // that name the exact DTO type and request type run.
            foreach (var queryFilter in _queryFilters.Where(qf =>
                         qf.Metadata.Entity == typeof(T) && qf.Metadata.RequestModel == typeof(TRequestModel)))
            {
                targetsWrapped = queryFilter.Value.Filter(targetsWrapped, requestModel);
            }

            // Materialising before the cast runs the whole filter chain exactly once. The cast
            // then fails if a filter has returned objects that are not T.
            return targetsWrapped.ToArray().Cast<T>().ToArray();
        }

        /// <summary>
        /// Wraps each scenario in a CashFlowScenarioDto and runs the filters registered for
        /// CashFlowScenarioDto with CashFlowScenariosRequestModel.
        /// </summary>
        private IEnumerable<CashFlowScenarioDto> GetFilteredCashFlowScenarios(
            CashFlowScenariosRequestModel requestModel, CashFlowScenarios
                allScenarios)
        {
            // The selection is lazy, so the scenario DTOs are built while the filters enumerate
            // them.
            var scenarioDtos = allScenarios.Scenarios.Select(sc => new CashFlowScenarioDto(sc));

            return this.Filter(scenarioDtos, requestModel);
        }

        /// <summary>
        /// Folder paths are filled in before filtering so that filters can see ResourceFolderPath.
        /// </summary>
        private IEnumerable<ResourceDto> GetFilteredResources(Guid projectId,
            ResourcesRequestModel requestModel,
            ResourceSchedule schedule)
        {
            // Materialised as an array so that the folder paths set below land on the same
            // instances that Filter receives.
            var resourceDtos = _resourceDtoDomainService.ToDtosWithResults(schedule.ItemsById.Values,
                projectId, true).ToArray();

            // Paths are resolved from the schedule's own category folders.
            PopulateDtosWithResourceFolderPaths(resourceDtos, schedule.CategoryFolders);

            return this.Filter(resourceDtos, requestModel);
        }

        /// <summary>
        /// Loads only the cost estimates referenced by the schedule's items, converts them to DTOs,
        /// fills in resource names, and then applies the query filters. Resource names are set
        /// before filtering so that filters can match on them.
        /// </summary>
        private IEnumerable<DirectCostScheduleItemDto> GetFilteredScheduleItems(Guid projectId,
            DirectCostsRequestModel requestModel,
            DirectCostSchedule schedule)
        {
            // The HashSet removes repeated ids; for example, five items that share two estimates
            // request only two estimates.
            var estimateIds = schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimates =
                _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds, true);

            var itemDtos =
                _costScheduleDtoDomainService.ToDtos(schedule.ItemsById.Values, costEstimates, projectId, true);
            
            // The DTO array is used through its base type, so the name injection serves direct and
            // overhead schedules alike. The same instances are then filtered.
            CostScheduleItemDto[] items = itemDtos;
            // Names are written into the DTO instances before filtering, so any filter matching on
            // ResourceName sees the names taken from the resource schedule.
            InjectCostScheduleItemResourceNames(items, projectId);

            return this.Filter(itemDtos, requestModel);
        }

        /// <summary>
        /// Takes the same steps as the direct cost overload. Estimates for overhead items are
        /// fetched through the same direct cost estimates service.
        /// </summary>
        private IEnumerable<OverheadCostScheduleItemDto> GetFilteredScheduleItems(Guid projectId,
            OverheadCostsRequestModel requestModel, OverheadCostSchedule schedule)
        {
            var estimateIds = schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimates =
                _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds, true);

            var itemDtos =
                _costScheduleDtoDomainService.ToDtos(schedule.ItemsById.Values, costEstimates, projectId, true);

            CostScheduleItemDto[] items = itemDtos;
            InjectCostScheduleItemResourceNames(items, projectId);

            return this.Filter(itemDtos, requestModel);
        }

        /// <summary>
        /// There is no name-injection or folder step here: the per-item spread results are
        /// converted to DTOs and filtered straight away.
        /// </summary>
        private IEnumerable<SpreadCalculationItemResultDto> GetFilteredSpreadResultItems(Guid projectId,
            SpreadResults spreadResults, SpreadResultsRequestModel requestModel)
        {
            var itemDtos = _directCostScheduleItemSpreadResultsDtoDomainService.ToDtos(projectId,
                spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById, false);

            return this.Filter(itemDtos, requestModel);
        }

        /// <summary>
        /// Memoises the resource names per project for the life of the passed dictionary, so only
        /// the first item of each project reads the resource schedule.
        /// </summary>
        private Dictionary<Guid, string> GetResourcesForProject(Guid projectId,
            Dictionary<Guid, Dictionary<Guid, string>> cachedResources)
        {
            // A hit returns the dictionary instance already held in the cache, so all items of a
            // project share one map.
            if (cachedResources.TryGetValue(projectId, out var cachedResourcesForProject))
            {
                return cachedResourcesForProject;
            }

            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resources = resourceSchedule.GetResourceNamesById();
            // The entry is stored even when the schedule has no resources, so an empty result is
            // not read again for later items.
            cachedResources[projectId] = resources;

            return resources;
        }

        /// <summary>
        /// A null column collection yields an empty map. ToDictionary throws on duplicate column
        /// ids.
        /// </summary>
        private Dictionary<Guid, ResourceUserColumnDto> GetUserColumnsForProject(Project project)
        {
            // Uses the project's resource user columns, not the schedule user columns used by the
            // cost-item mappings.
            return _projectPropertiesResourcesDtoDomainService.ToDto(project).ResourceUserColumns
                ?.ToDictionary(k => k.Id) ?? new Dictionary<Guid, ResourceUserColumnDto>();
        }

        /// <summary>
        /// Returns an empty array when there is no column map or no values. A value whose column is
        /// not defined is still emitted, with an empty name and reference, rather than being
        /// dropped.
        /// </summary>
        private UserDefinedColumnResponseModel[] GetUserDefinedColumnValues(Dictionary<Guid, string> resourceUserColumnValues,
            Dictionary<Guid, ResourceUserColumnDto> userColumnsById)
        {
            if (userColumnsById.IsNull() || resourceUserColumnValues.IsNullOrEmpty())
            {
                return Array.Empty<UserDefinedColumnResponseModel>();
            }

            var userDefinedColumnValues = new List<UserDefinedColumnResponseModel>();
            foreach (KeyValuePair<Guid, string> resourceUserColumnValue in resourceUserColumnValues)
            {
                // A column id that is not defined yields null here, and the model below turns that
                // into an empty name and reference.
                var userColumn = userColumnsById.ContainsKey(resourceUserColumnValue.Key)
                    ? userColumnsById[resourceUserColumnValue.Key]
                    : null;

                userDefinedColumnValues.Add(new UserDefinedColumnResponseModel
                {
                    UserDefinedColumnName = userColumn?.Name ?? "",
                    UserDefinedColumnReference = userColumn?.Reference ?? "",
                    UserDefinedColumnValue = resourceUserColumnValue.Value
                });
            }

            // The entries follow the enumeration order of the resource's value dictionary.
            return userDefinedColumnValues.ToArray();
        }

        /// <summary>
        /// Overwrites ResourceName for every item that references a resource. An unknown or blank
        /// name becomes null, and items without a resource keep their current name.
        /// </summary>
        private void InjectCostScheduleItemResourceNames(CostScheduleItemDto[] itemDtos, Guid projectId)
        {
            // Read on every call, so in the multi-project queries each project's resource schedule
            // is read here in addition to any read through GetResourcesForProject.
            var resourceNamesById = _resourceScheduleRepository.GetForRead(projectId, false).GetResourceNamesById();

            foreach (var itemDto in itemDtos)
            {
                if (itemDto.ResourceId != null)
                {
                    // GetValueOrDefault gives null for an id missing from the schedule. The next
                    // line turns null, empty or whitespace-only names such as "  " into null.
                    var resourceName = resourceNamesById.GetValueOrDefault(itemDto.ResourceId.Value);

                    itemDto.ResourceName = resourceName.IsNullOrWhiteSpace() ? null : resourceName;
                }
            }
        }

        /// <summary>
        /// Folder paths are memoised per folder id, so each distinct folder is resolved once
        /// however many resources share it. The ToDictionary call throws on duplicate folder ids.
        /// </summary>
        private void PopulateDtosWithResourceFolderPaths(ResourceDto[] resourceDtos,
            IEnumerable<IUpdatableResourceFolder> categoryFolders)
        {
            var folderPathById = new Dictionary<Guid, string>();
            // Folders are indexed by id so that GetFolderPath can resolve a folder's ancestors
            // from this map.
            var folderById = categoryFolders.ToDictionary(i => i.Id, i => i);

            foreach (var dto in resourceDtos)
            {
                if (!folderPathById.TryGetValue(dto.ResourceFolderId, out var folderPath))
                {
                    // Resolving each distinct folder only once matters when many resources share a
                    // folder: 100 resources spread over two folders mean just two GetFolderPath
                    // calls.
                    folderPath = dto.ResourceFolderId.GetFolderPath(folderById);
                    folderPathById[dto.ResourceFolderId] = folderPath;
                }

                // Every DTO gets a path, including those whose folder was resolved for an earlier
                // resource.
                dto.ResourceFolderPath = folderPath;
            }
        }

        /// <summary>
        /// When the project is archived, this returns 503 and does not invoke the action. A missing
        /// project runs the action.
        /// </summary>
        private TResponseModel RehydrateBeforeAction<TResponseModel>(Guid projectId, Func<TResponseModel> action)
            where TResponseModel : EntityResponseModel, new()
        {
            // The ?? operator binds tighter than ?:, so the condition is (IsArchived ?? false),
            // and a null project leads to action.Invoke(). Unlike the other error responses, this
            // one is created without a project id.
            return _projectRepository.GetForRead(projectId, true)?.IsArchived ?? false
                ? ResponseExtensions.CreateErrorResponse<TResponseModel>("Project not currently available",
                    "Project is in an archived. Open manually and try again.", HttpStatusCode.ServiceUnavailable)
                : action.Invoke();
        }

        /// <summary>
        /// A null pool leaves the preset zero values untouched. Missing resource types read as 0,
        /// and Total sums every entry, including any type outside the five named ones. For example,
        /// Labour 10 and Plant 5 give Total 15.
        /// </summary>
        private void SetSpreadPoolResponseModelValues(SpreadPoolValues spreadPoolValues,
            IDictionary<ResourceType, decimal> spreadPoolResourceTypeValues)
        {
            // A null dictionary leaves all six fields as they were created in
            // BuildSpreadResultResponseModel.
            if (spreadPoolResourceTypeValues == null)
            {
                return;
            }

            // GetValueOrDefault returns 0 for a type that is absent. For example, a pool holding
            // only Labour 10 sets Material, Plant, Subcontract and Other to 0.
            spreadPoolValues.Labour =
                spreadPoolResourceTypeValues.GetValueOrDefault(ResourceType.Labour);
            spreadPoolValues.Material =
                spreadPoolResourceTypeValues.GetValueOrDefault(ResourceType.Material);
            spreadPoolValues.Plant =
                spreadPoolResourceTypeValues.GetValueOrDefault(ResourceType.Plant);
            spreadPoolValues.Subcontract =
                spreadPoolResourceTypeValues.GetValueOrDefault(ResourceType.Subcontract);
            spreadPoolValues.Other =
                spreadPoolResourceTypeValues.GetValueOrDefault(ResourceType.Other);
            // An empty dictionary gives a Total of 0. A sum beyond the decimal range throws
            // OverflowException.
            spreadPoolValues.Total = spreadPoolResourceTypeValues.Values.Sum();
        }
    }
}
