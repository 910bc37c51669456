/*
 * Builds read-only views of a project's resource schedule: single group resource estimates and
 * their line results, resource lists and lookups for the project and its linked projects, folder
 * and label lookups, usage figures, dependency lists, and clipboard packages for copying resources
 * between projects. Each call reads the data it needs afresh from the repositories by project id,
 * and no field changes after construction. The clipboard entry points choose which resources to
 * copy and build a ResourceLookupContext over the whole source schedule. They then hand both to
 * CreateResourceScheduleClipboardDto. That method pulls in nested group-line resources, referenced
 * templates, code sets, carbon profiles, user columns and take-off sets from the same source
 * project.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Services.Clipboard.Shared;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ResourcesQueryDomainService : DomainService, IResourcesQueryDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceClipboardDomainService _resourceClipboardDomainService;
        private readonly IResourceCalculationTemplatesRepository _templatesRepository;
        private readonly IResourceCalculationSheetCalculationResultsRepository _calculationSheetResultsRepository;
        private readonly IResourceTemplateClipboardDomainService _templateClipboardDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffSetClipboardDomainService _takeOffSetClipboardDomainService;
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IUseInProjectDtoDomainService _useInProjectDtoDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
        /// <summary>
        /// Every registered locator is asked in GetResourceAssignments, and their results are
        /// concatenated in the order the sequence enumerates them.
        /// </summary>
        private readonly IEnumerable<ILocateResourceAssignment> _resourceAssignmentLocators;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;
        private readonly ICarbonProfileRepository _carbonProfileRepository;
        /// <summary>
        /// Passed into the code set request built while assembling a clipboard model, rather than
        /// any context carried by an incoming request.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly ILinkProjectAccessCheckerDomainService _linkProjectAccessCheckerDomainService;

        /// <summary>
        /// Only stores the dependencies as given. Nothing is checked here, so a null dependency
        /// first shows up when a method that uses it runs.
        /// </summary>
        public ResourcesQueryDomainService(
            IProjectRepository projectRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceClipboardDomainService resourceClipboardDomainService,
            IResourceCalculationTemplatesRepository templatesRepository,
            IResourceCalculationSheetCalculationResultsRepository calculationSheetResultsRepository,
            IResourceTemplateClipboardDomainService templateClipboardDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ITakeOffSetRepository takeOffSetRepository,
            ITakeOffSetClipboardDomainService takeOffSetClipboardDomainService,
            IQuestionDefineDtoDomainService questionDefineDtoDomainService,
            IResourceDtoDomainService resourceDtoDomainService,
            IUseInProjectDtoDomainService useInProjectDtoDomainService,
            IEstimatedCostsRepository estimatedCostsRepository,
            IProjectSourceQueryDomainService projectSourceQueryDomainService,
            IEnumerable<ILocateResourceAssignment> resourceAssignmentLocators,
            ICodeSetQueryDomainService codeSetQueryDomainService,
            IManagedDefinesDtoDomainService managedDefinesDtoDomainService,
            ICarbonProfileRepository carbonProfileRepository,
            ICurrentContext currentContext,
            ILinkProjectAccessCheckerDomainService linkProjectAccessCheckerDomainService)
        {
            _projectRepository = projectRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceClipboardDomainService = resourceClipboardDomainService;
            _templatesRepository = templatesRepository;
            _calculationSheetResultsRepository = calculationSheetResultsRepository;
            _templateClipboardDomainService = templateClipboardDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffSetClipboardDomainService = takeOffSetClipboardDomainService;
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
            _useInProjectDtoDomainService = useInProjectDtoDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
            _projectSourceQueryDomainService = projectSourceQueryDomainService;
            _resourceAssignmentLocators = resourceAssignmentLocators;
            _codeSetQueryDomainService = codeSetQueryDomainService;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
            _currentContext = currentContext;
            _carbonProfileRepository = carbonProfileRepository;
            _linkProjectAccessCheckerDomainService = linkProjectAccessCheckerDomainService;
        }

        /// <summary>
        /// Reads the project id from the request's context and the group resource id from the
        /// request body. It fails with different exceptions for an unknown id and for a resource
        /// that exists but is not a group resource.
        /// </summary>
        public GetGroupResourceCostEstimateResponse GetGroupResourceCostEstimate(RequestBase<GetGroupResourceCostEstimateRequest> request)
        {
            if (!_resourceScheduleRepository
                    .GetForRead(request.CurrentContext.ProjectId, false)
                    .ItemsById.TryGetValue(request.Request.GroupResourceId, out var resource))
            {
                throw new ResourceNotFoundException(request.Request.GroupResourceId);
            }

            // The pattern both tests and casts. A known non-group resource is reported by its
            // name, because the id check above has already passed.
            if (resource is not IGroupResource groupResource)
            {
                throw new ResourceIsNotGroupResourceException(resource.Name);
            }

            // ToDto fills the estimate fields plus the identity and quantity values passed in.
            // Question and managed defines are added afterwards, because they need separate
            // services to convert.
            var dto = groupResource.CostEstimate.ToDto<GroupResourceCostEstimateDto>(
                    groupResource.Id,
                    groupResource.Name,
                    groupResource.BaseQuantity,
                    groupResource.Duration);
            dto.QuestionDefines = _questionDefineDtoDomainService.ToDto(groupResource.CostEstimate.QuestionDefines);
            // Managed defines are resolved against the project taken from the request context.
            dto.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(request.CurrentContext.ProjectId, groupResource.CostEstimate.ManagedDefines);

            return new GetGroupResourceCostEstimateResponse
            {
                GroupResourceCostEstimate = dto
            };
        }

        /// <summary>
        /// Reads the calculation results, not the schedule. Unlike GetGroupResourceCostEstimate, an
        /// unknown id or a non-group result does not throw; it yields an empty line-result
        /// dictionary.
        /// </summary>
        public GetGroupResourceEstimateLineResultsResponse GetGroupResourceEstimateLineTotals(
            RequestBase<GetGroupResourceEstimateLineResultsRequest> request)
        {
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository
                .GetForRead(request.CurrentContext.ProjectId, false);

            // GetValueOrDefault gives null for a missing id, and `as` gives null for a result that
            // is not a group result. Both reach the response as an empty dictionary.
            var groupResourceCalculationResult =
                resourceScheduleCalculationResults.ItemsById
                    .GetValueOrDefault(request.Request.GroupResourceId) as IGroupResourceCalculationResult;

            // The dictionary is created up front, so callers always receive a non-null
            // LineResultsById even when nothing is added.
            var costEstimateLineResult = new CostEstimateLineResultsDto()
            {
                LineResultsById = new Dictionary<Guid, CostEstimateLineResultDto>()
            };

            if (groupResourceCalculationResult?.CostEstimateCalculationResult is not null
                && groupResourceCalculationResult.CostEstimateCalculationResult.LineResults.Any())
            {
                // Results are keyed by line id. A line's ResourceQuantity falls back to
                // CalculatedQuantity when it is null: ResourceQuantity 5 gives 5, while null with
                // CalculatedQuantity 12 gives 12. Each referenced define is copied into its own
                // DTO under the same key.
                costEstimateLineResult.LineResultsById
                    .AddRange(groupResourceCalculationResult
                        .CostEstimateCalculationResult
                        .LineResults
                        .ToDictionaryWithCapacity(k => k.Id,
                            v => new CostEstimateLineResultDto
                            {
                                CostEstimateLineId = v.Id,
                                ResourceQuantity = v.ResourceQuantity ?? v.CalculatedQuantity,
                                EstimateLineTotal = v.Total,
                                IsDefineLine = v.IsDefineLine,
                                IsSummationLine = v.IsSummationLine,
                                ReferencedDefines = v.ReferencedDefines
                                    .ToDictionaryWithCapacity(i => i.Key,
                                        i => new ReferencedDefineDto
                                        {
                                            Name = i.Value.Name,
                                            Value = i.Value.Value,
                                            Description = i.Value.Description,
                                            Reference = i.Value.Reference,
                                            Scope = i.Value.Scope
                                        }),
                            }));
            }

            return new GetGroupResourceEstimateLineResultsResponse
            {
                CostEstimateLineResults = costEstimateLineResult
            };
        }

        /// <summary>
        /// Returns every resource in the schedule, each converted together with its calculation
        /// results.
        /// </summary>
        public ResourceDto[] GetAll(Guid projectId)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            return _resourceDtoDomainService.ToDtosWithResults(
                resourceSchedule.ItemsById.Values,
                projectId);
        }

        /// <summary>
        /// Ids not in the schedule are dropped without error. The output follows the schedule's
        /// enumeration order, not the order of ids. List.Contains is a linear scan, so the work
        /// grows with resources times ids.
        /// </summary>
        public ResourceDto[] GetProjectResourcesFromIds(Guid projectId, List<Guid> ids)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            var resources = resourceSchedule.ItemsById.Values
                .Where(i => ids.Contains(i.Id)).ToArray();

            return _resourceDtoDomainService.ToDtosWithResults(
                resources,
                projectId);
        }

        /// <summary>
        /// The project is loaded only because the helper needs both its Id and its Name.
        /// </summary>
        public ResourceDto[] GetAllAsLookups(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, false);
            return ResourceLookupDtosForProject(project);
        }

        /// <summary>
        /// LinkedProjects keys are used as project ids. Each linked project is loaded and its
        /// resources are returned as one flat array, with every DTO tagged by its own project's
        /// name.
        /// </summary>
        public ResourceDto[] GetAllLinkedResourcesAsLookups(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, false);

            if (project.LinkedProjects.Any())
            {
                return project.LinkedProjects.Keys
                    .SelectMany(linkedProjectId =>
                    {
                        var linkedProject = _projectRepository.GetForRead(linkedProjectId, false);
                        return ResourceLookupDtosForProject(linkedProject);
                    })
                    .ToArray();
            }
            else
            {
                return Array.Empty<ResourceDto>();
            }
        }


        /// <summary>
        /// Calls ToDtosWithResults with a third argument of false, unlike GetAll, which uses the
        /// two-argument call. The project name is stamped on each DTO so that lookups gathered from
        /// several linked projects can be told apart.
        /// </summary>
        private ResourceDto[] ResourceLookupDtosForProject(Project project)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(project.Id, false);

            var resourceDtos = _resourceDtoDomainService.ToDtosWithResults(resourceSchedule.ItemsById.Values, project.Id, false);

            // The DTOs are changed in place, and the same array is returned.
            resourceDtos.ForEach(r => r.ProjectName = project.Name);

            return resourceDtos;
        }
        /// <summary>
        /// Copies the named resources of the current project. The lookup context covers the whole
        /// schedule, so group estimate lines can pull in nested resources that were not named.
        /// </summary>
        public ResourceScheduleClipboardModel GetResourcesForClipboard(
            Guid projectId,
            List<string> names)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            // The name-to-id map is taken from the full schedule, before any filtering, so every
            // requested name that exists can be mapped.
            var resourceIdsByName = resourceSchedule.GetResourceIdsByName();

            var resources = resourceSchedule.ItemsById.Values.ToArray();

            var resourcesToClip = resources
                .Where(r => names.Contains(r.Name)).ToArray();

            var resourceResults = _resourceScheduleCalculationResultsRepository.
                GetForRead(projectId, false)
                .ItemsById.Values;

            // Results for every resource go into the context. Later take-off lookups index it by
            // the id of each copied group resource.
            var resourceLookupContext = new ResourceLookupContext(resources, resourceResults);

            var clipboard = CreateResourceScheduleClipboardDto(
                projectId,
                resourceLookupContext,
                resourcesToClip);

            // The order by name keeps every requested name, but the order by id keeps only names
            // found in the schedule, so the two arrays can differ in length. For example, names
            // [A, X, B] with X unknown give [A, X, B] and [idA, idB].
            clipboard.OriginalResourceOrderByName = names.ToArray();

            clipboard.OriginalResourceOrderById = names
                .Where(r => resourceIdsByName.ContainsKey(r))
                .Select(r => resourceIdsByName[r])
                .ToArray();

            return clipboard;
        }
        /// <summary>
        /// Copies resources chosen by id from a linked project. The access check runs first, and a
        /// refusal throws before any schedule is read. The clipboard is built under the linked
        /// project's id, so every part of it comes from that project, and no original order is
        /// recorded here.
        /// </summary>
        public ResourceScheduleClipboardModel GetResourcesForClipboard(
            Guid projectId,
            Guid linkedProjectId,
            string linkedProjectPassword,
            List<Guid> resourceIds)
        {
            if (!_linkProjectAccessCheckerDomainService.CheckAccessToLinkedProject(projectId, linkedProjectId, linkedProjectPassword))
            {
                throw new ExpertEstimationException("Error accessing project. Invalid password provided for the linked project.");
            }

            // Schedule and results are both read from the linked project. The current project's id
            // serves only the access check.
            var linkedResourceSchedule = _resourceScheduleRepository.GetForRead(linkedProjectId, false);

            var linkedResources = linkedResourceSchedule.ItemsById.Values.ToArray();

            var linkedResourcesToClip = linkedResources
                .Where(r => resourceIds.Contains(r.Id)).ToArray();

            var linkedResourceResults = _resourceScheduleCalculationResultsRepository.GetForRead(linkedProjectId, false).ItemsById.Values;

            var resourceLookupContext = new ResourceLookupContext(linkedResources, linkedResourceResults);

            return CreateResourceScheduleClipboardDto(linkedProjectId, resourceLookupContext, linkedResourcesToClip);
        }

        /// <summary>
        /// Copies from an external project those resources whose names also exist in the host
        /// project; matching is by name, not id. For example, host {Labour, Steel} and external
        /// {Steel, Concrete} give just the external Steel.
        /// </summary>
        public ResourceScheduleClipboardModel GetCommonResourcesFromExternalProject(
            Guid projectId,
            Guid externalProjectId,
            string password)
        {
            var hostProject = _projectRepository.GetForRead(projectId, false);
            var externalProject = _projectRepository.GetForRead(externalProjectId, false);
            // Both projects are loaded before the check, because this checker takes Project
            // objects rather than ids.
            if (!_linkProjectAccessCheckerDomainService.CheckLinkedProjectAccess(hostProject, externalProject, password))
            {
                throw new ExpertEstimationException("Error accessing project. Invalid password provided for the project.");
            }

            var externalResourceResultsForSchedule =
                _resourceScheduleCalculationResultsRepository
                    .GetForRead(externalProjectId, false);

            var externalResources = _resourceScheduleRepository.GetForRead(
                                        externalProjectId, false).ItemsById.Values.ToArray();

            var hostNames = _resourceScheduleRepository
                .GetForRead(projectId, false)
                .ItemsById.Values.Select(r => r.Name)
                .ToHashSet();

            var externalNames = externalResources.Select(extRes => extRes.Name).ToHashSet();

            // Intersect returns a plain sequence, so it is turned back into a set for
            // constant-time Contains lookups in the filter below.
            var commonResourceNames = hostNames.Intersect(externalNames).ToHashSet();

            var commonResources = externalResources
                .Where(rn => commonResourceNames.Contains(rn.Name)).ToArray();

            // The context holds all external resources, so a common group resource can still bring
            // in nested resources whose names are not shared with the host.
            var resourceLookupContext = new ResourceLookupContext(externalResources, externalResourceResultsForSchedule.ItemsById.Values);

            return CreateResourceScheduleClipboardDto(
                externalProjectId,
                resourceLookupContext,
                commonResources);
        }

        /// <summary>
        /// Grants access in three ordered steps. A target without a password is always open. A
        /// target linked from the requester whose stored access token equals the target's current
        /// token is granted. Otherwise the supplied password is tested with IsPassword.
        /// </summary>
        private bool CanAccess(Project requestingAccess, Project toAccess, string password)
        {
            if (!toAccess.HasPassword)
            {
                return true;
            }

            // TryGetValue is false when the target is not among the requester's linked projects,
            // and the token comparison is then skipped.
            if (requestingAccess.LinkedProjects.TryGetValue(toAccess.Id, out var accessToken)
                && toAccess.AccessToken == accessToken)
            {
                return true;
            }

            return toAccess.IsPassword(password);
        }

        /// <summary>
        /// For each requested id, lists the group resources that use it directly or through other
        /// group resources. For example, if G1 has a line for R and G2 has a line for G1, R yields
        /// {G1, G2}. One DTO is made per input id, in input order, so repeated ids give repeated
        /// entries.
        /// </summary>
        public ResourceWithReferenceDto[] FindDependentGroupResources(Guid projectId, List<Guid> resourceIds)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            // Only group resources are loaded, because only their estimate lines can reference
            // other resources.
            var groupResources = resourceSchedule.GetResourcesOfType<IGroupResource>().ToHashSet();
            var dependencyMap = BuildDependencyMap(groupResources);

            return resourceIds.Select(resourceId => new ResourceWithReferenceDto
            {
                ResourceId = resourceId,
                ResourceIdsWithReference = GetRelatedGroupResources(dependencyMap, resourceId).ToList()
            }).ToArray();
        }

        /// <summary>
        /// Maps each group resource id to the set of resource ids on its estimate lines. The map is
        /// a ConcurrentDictionary because entries are added from parallel tasks, while each task
        /// builds its own HashSet through Aggregate, so the sets need no locking. If two group
        /// resources share an id, TryAdd keeps whichever finishes first.
        /// </summary>
        private static IDictionary<Guid, HashSet<Guid>> BuildDependencyMap(HashSet<IGroupResource> groupResources)
        {
            var dependencyMap = new ConcurrentDictionary<Guid, HashSet<Guid>>();
            
            ServerTaskHelpers.ExecuteAsParallelForEach(groupResources, groupResource =>
            {
                dependencyMap.TryAdd(
                    groupResource.Id,
                    groupResource.CostEstimate.Lines.Aggregate(new HashSet<Guid>(), (collection, line) =>
                    {
                        // Lines with no resource id add nothing to the set.
                        if (line.ResourceId.HasValue)
                        {
                            collection.Add(line.ResourceId.Value);
                        }
                        return collection;
                    }));
            });

            return dependencyMap;
        }

        /// <summary>
        /// Scans the whole map for group resources whose line sets contain the id, then repeats the
        /// scan for each of those in parallel, gathering every level into a ConcurrentBag. For
        /// example, with {G1:{R}, G2:{G1}, G3:{G1}}, R finds {G1}, G1 finds {G2, G3}, and the
        /// result is {G1, G2, G3}. The final set removes referrers reached by more than one path.
        /// </summary>
        private static HashSet<Guid> GetRelatedGroupResources(IDictionary<Guid, HashSet<Guid>> dependencyMap, Guid resourceId)
        {
            var directReferrers = dependencyMap.Aggregate(new HashSet<Guid>(), (collection, kvp) =>
            {
                if (kvp.Value.Contains(resourceId))
                {
                    collection.Add(kvp.Key);
                }
                return collection;
            });
            // The bag starts with the direct referrers, and parallel recursion only adds referrers
            // of referrers.
            var allReferrers = new ConcurrentBag<Guid>(directReferrers);

            ServerTaskHelpers.ExecuteAsParallelForEach(directReferrers, referrer =>
            {
                foreach (var nested in GetRelatedGroupResources(dependencyMap, referrer))
                {
                    allReferrers.Add(nested);
                }
            });

            return allReferrers.ToHashSet();
        }

        /// <summary>
        /// Results follow the order of the names given. A name missing from the schedule makes the
        /// dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public GroupResourceEstimateModeDto[] GetGroupResourceEstimateModes(Guid projectId, List<string> names)
        {
            var results = new List<GroupResourceEstimateModeDto>();

            // Group resources are keyed by name here, so the lookups below are by name, not id.
            var groupResources = _resourceScheduleRepository.GetForRead(projectId, false)
                .GetResourcesOfType<IGroupResource>()
                .ToDictionaryWithCapacity(k => k.Name);

            names.ForEach(name =>
            {
                var groupResource = groupResources[name];
                results.Add(new GroupResourceEstimateModeDto
                {
                    ResourceId = groupResource.Id,
                    ResourceName = groupResource.Name,
                    EstimateMode = groupResource.CostEstimate.Mode
                });
            });

            return results.ToArray();
        }

        /// <summary>
        /// Returns the schedule's category folders converted under the given project id.
        /// </summary>
        public FolderDto[] GetAllCategoryFolders(Guid projectId)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            return _resourceDtoDomainService.ToDtos(projectId, resourceSchedule.CategoryFolders);
        }


        /// <summary>
        /// Loads the project and each linked schedule with true as the second argument, where the
        /// resource lookups above pass false. Each linked project's folders are converted under
        /// that linked project's id.
        /// </summary>
        public FolderDto[] GetAllLinkedCategoryFoldersAsLookups(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, true);

            if (project.LinkedProjects.Any())
            {
                return project.LinkedProjects.Keys
                    .SelectMany(linkedProjectId =>
                    {
                        var linkedResourceSchedule = _resourceScheduleRepository.GetForRead(linkedProjectId, true);
                        return _resourceDtoDomainService.ToDtos(linkedProjectId, linkedResourceSchedule.CategoryFolders);
                    })
                    .ToArray();
            }
            else
            {
                return Array.Empty<FolderDto>();
            }
        }

        /// <summary>
        /// Assembles one clipboard package entirely from the project whose id is passed in, which
        /// for linked and external copies is the source project, not the caller's. CopyResources
        /// runs first, and every later part is derived from the resources it collects. The take-off
        /// dependency dictionary is filled as a side effect of building TakeOffSets and then stored
        /// alongside it.
        /// </summary>
        private ResourceScheduleClipboardModel CreateResourceScheduleClipboardDto(
            Guid projectId,
            IResourceLookupContext resourceLookupContext,
            IUpdatableResource[] firstLevelResources)
        {
            var project = _projectRepository.GetForRead(projectId, false);
            var carbonProfile = _carbonProfileRepository.GetForRead(projectId, false);

            var resourceDictionary = new Dictionary<Guid, IResource>();

            // Fills resourceDictionary with the first-level resources plus every resource
            // reachable through group estimate lines.
            CopyResources(resourceLookupContext, firstLevelResources, resourceDictionary);

            // Only base resources carry a template id. Other types give null from `as`, which the
            // `?? false` turns into a skip. Distinct keeps each shared template once.
            var templatesReferenced = resourceDictionary
                .Values.Where(i =>
                    (i as IBaseResource)?.ResourceTemplateId.HasValue ?? false)
                .Select(i => ((IBaseResource)i).ResourceTemplateId.GetValueOrDefault())
                .Distinct()
                .ToList();

            // The group resource ids are sent as GroupResourceIds in the code set request, and all
            // copied ids as ResourceIds.
            var directResources = resourceDictionary
                .Where(r => r.Value.ResourceType == ResourceType.Group)
                .Select(r => r.Key).ToArray();
            // Starts empty and is written by GetTakeOffSetClipboardModel inside the initializer
            // below, then the same instance is assigned to ResourceTakeOffReferenceDependencies.
            var takeOffSetReferenceResourceDependencies = new Dictionary<string, HashSet<string>>();
            // The request carries the source project id and the service's own current context, not
            // the one from any incoming request.
            var getValidCodeSetGuidsResponse =
                _codeSetQueryDomainService.GetCodeSetClipboardModel(
                    new RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest>(
                        new()
                        {
                            ProjectId = projectId,
                            IsDirect = false,
                            ResourceIds = resourceDictionary.Keys.ToHashSet(),
                            GroupResourceIds = directResources.ToHashSet()
                        },
                        _currentContext));

            // Every carbon profile and factor of the source project is packed, not only those the
            // copied resources use.
            var carbonProfiles = CarbonProfilesClipboardModel.Create(projectId,
                CarbonProfileDto.Create(carbonProfile.ItemsById.Values),
                CarbonFactorDto.Create(carbonProfile.FactorsById.Values));

            // Each resource is converted with its own ProjectSource, falling back to the project's
            // source from the query service when that is null. Templates, user columns and
            // take-off sets are all limited to what the copied resources reference.
            var clipboard = new ResourceScheduleClipboardModel
            {
                ProjectId = projectId,
                ProjectName = project.Name,
                FirstLevelResourceNamesById = firstLevelResources.ToDictionaryWithCapacity(k => k.Id, v => v.Name),
                ResourceScheduleDetails = new ResourceScheduleDetailsClipboardModel
                {
                    Resources = resourceDictionary.Select(r =>
                            _resourceClipboardDomainService.ToClipboardModel<ResourceClipboardModel>(
                                projectId, r.Value, r.Value.ProjectSource ?? _projectSourceQueryDomainService.GetProjectSource(projectId)))
                        .ToList(),
                    Templates = GetTemplates(projectId, templatesReferenced),
                    UserDefinedColumns = ExtractReferencedUserDefinedColumns(project.ProjectUserColumns.ResourceUserColumns,
                        resourceDictionary.Values),
                    CarbonProfiles = carbonProfiles
                },
                TakeOffSets = GetTakeOffSetClipboardModel(
                    projectId,
                    resourceDictionary,
                    resourceLookupContext,
                    takeOffSetReferenceResourceDependencies,
                    _takeOffSetClipboardDomainService,
                    _takeOffSetRepository
                ),
                ResourceTakeOffReferenceDependencies = takeOffSetReferenceResourceDependencies,
                CodeScheduleDetails = getValidCodeSetGuidsResponse.ClipboardModel
            };

            return clipboard;
        }

        /// <summary>
        /// Builds a lookup context from the project's whole schedule and all its results, then
        /// delegates to the overload that takes a context.
        /// </summary>
        public List<string> GetTakeOffReferenceNames(
            Guid projectId,
            HashSet<Guid> resourceIds,
            Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies = null)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            var resources = resourceSchedule.ItemsById.Values;

            var resourceResults = _resourceScheduleCalculationResultsRepository
                .GetForRead(projectId, false)
                .ItemsById.Values;

            var resourceLookupContext = new ResourceLookupContext(resources, resourceResults);

            return GetTakeOffReferenceNames(projectId, resourceIds, resourceLookupContext, takeOffSetReferenceResourceDependencies);
        }

        /// <summary>
        /// Returns an empty list for null or empty ids. Otherwise it follows the given ids through
        /// group estimate lines to collect group resources, then reads their take-off define names.
        /// A caller-supplied dependency dictionary receives the group name to take-off names
        /// mapping.
        /// </summary>
        public List<string> GetTakeOffReferenceNames(
            Guid projectId,
            HashSet<Guid> resourceIds,
            ResourceLookupContext resourceLookupContext,
            Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies = null)
        {
            if (resourceIds.IsNullOrEmpty())
            {
                return new();
            }

            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            var groupResourceLookups = resourceSchedule.GetResourcesOfTypeById<IGroupResource>();
            // A separate copy is handed to the recursive walk.
            var idsRemaining = resourceIds.ToHashSet();
            var resultsLookup = new Dictionary<Guid, IResource>();

            // Only ids of group resources are followed. Other ids, and lines pointing at non-group
            // resources, add nothing.
            GetGroupResources(idsRemaining, groupResourceLookups, resultsLookup);

            // A fresh dictionary is made when none is supplied, because the helper always writes
            // into one.
            takeOffSetReferenceResourceDependencies ??= new Dictionary<string, HashSet<string>>();

            // The names returned are the union over the whole dictionary, so entries already in a
            // caller-supplied dictionary are included too.
            return GetTakeOffSetReferenceNames(resultsLookup, resourceLookupContext, takeOffSetReferenceResourceDependencies).ToList();
        }

        /// <summary>
        /// Ids with no calculation result are left out of the response. The escalation value is
        /// passed as zero.
        /// </summary>
        public ResourceUsagesDto GetResourceUsageByResourceId(Guid projectId, List<Guid> resourceIds)
        {
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository
                .GetForRead(projectId, false);

            var results = resourceScheduleCalculationResults.ItemsById.TryGetMany(resourceIds).ToArray();

            // Estimated costs are loaded once and shared by every usage calculation below.
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId, false);

            var resourceResultsById = resourceScheduleCalculationResults.ItemsById;

            // Each usage is computed from the result's calculated rate, the project's estimated
            // costs and the full result map, not only the requested results.
            var resourceUsageLookup = results.ToDictionaryWithCapacity(k => k.Id,
                v => _useInProjectDtoDomainService.ToDto(
                    projectId,
                    v.Id,
                    v.CalculatedRate,
                    estimatedCosts,
                    resourceResultsById,
                    escalationValue: 0));

            // Only the UseInProject part of each converted DTO is returned, under the same
            // resource id.
            return new ResourceUsagesDto
            {
                ResourceUsageByResourceId = resourceUsageLookup.ToDictionaryWithCapacity(k => k.Key, v => v.Value.UseInProject)
            };
        }
        /// <summary>
        /// Gives one label per linked project, taken from that project's OtherResourceTypeTitle and
        /// loaded with true as the second argument.
        /// </summary>
        public ProjectOtherResourceTypeLabelDto[] GetOtherTitleForLinkedProjects(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, false);
            if (project.LinkedProjects.Any())
            {
                return project.LinkedProjects.Keys
                    .Select(pId =>
                    {
                        var linkedProject = _projectRepository.GetForRead(pId, true);
                        return new ProjectOtherResourceTypeLabelDto
                        {
                            Projectid = pId,
                            OtherResourceTypeTitle = linkedProject.OtherResourceTypeTitle
                        };
                    })
                    .ToArray();
            }
            else
            {
                return Array.Empty<ProjectOtherResourceTypeLabelDto>();
            }
        }

        /// <summary>
        /// Walks group estimate lines depth first, and `result` serves as both output and visited
        /// set. For example, with ids {G1}, where G1 has lines for G2 and for a base resource R,
        /// and G2 has a line back to G1: G1 is added, the walk moves on to {G2} (R is not a group
        /// resource), G2 is added, and its G1 line is already in the result, so the walk stops.
        /// </summary>
        private void GetGroupResources(
            HashSet<Guid> resourceIds,
            Dictionary<Guid, IGroupResource> groupResourceLookups,
            Dictionary<Guid, IResource> result)
        {
            if (resourceIds.IsNullOrEmpty())
            {
                return;
            }

            // Ids that are not group resources in this schedule are skipped.
            resourceIds.Where(groupResourceLookups.ContainsKey).ForEach(rId =>
            {
                var groupResource = groupResourceLookups[rId];
                // Checked inside the loop because an earlier sibling's recursion may already have
                // added this id.
                if (result.ContainsKey(rId))
                {
                    return;
                }
                result[rId] = groupResource;

                // Only group resources not yet collected are passed on, so each one is expanded at
                // most once.
                var remainingResourceIds = groupResource.CostEstimate.Lines
                    .Where(l => l.ResourceId.IsNotNullOrEmpty() && groupResourceLookups.ContainsKey(l.ResourceId.Value) && !result.ContainsKey(l.ResourceId.Value))
                    .Select(l => l.ResourceId.Value)
                    .Distinct()
                    .ToHashSet();

                GetGroupResources(remainingResourceIds, groupResourceLookups, result);
            });
        }

        /// <summary>
        /// Static, with its repository and clipboard service passed in, so it depends on no
        /// instance state. Take-off names gathered from the copied group resources are matched to
        /// the project's take-off sets by ReferenceName, and names with no matching set are
        /// skipped.
        /// </summary>
        internal static TakeOffSetClipboardModel[] GetTakeOffSetClipboardModel(
            Guid projectId,
            Dictionary<Guid, IResource> resourceDictionary,
            IResourceLookupContext resourceLookupContext,
            Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies,
            ITakeOffSetClipboardDomainService takeOffSetClipboardDomainService,
            ITakeOffSetRepository takeOffSetRepository)
        {
            var models = new List<TakeOffSetClipboardModel>();
            var takeOffSetReferenceNames = GetTakeOffSetReferenceNames(
                resourceDictionary,
                resourceLookupContext,
                takeOffSetReferenceResourceDependencies);

            // Take-off sets are keyed by ReferenceName, the same form as the names derived from
            // define names.
            var takeOffLookup = takeOffSetRepository
                .GetForRead(projectId, false).Items.ToDictionaryWithCapacity(i => i.ReferenceName);

            takeOffSetReferenceNames.ForEach(name =>
            {
                if (!takeOffLookup.TryGetValue(name, out var takeOffSet))
                {
                    return;
                }
                models.Add(takeOffSetClipboardDomainService.ToClipboardModel(takeOffSet));
            });

            return models.ToArray();
        }

        /// <summary>
        /// For each group resource whose calculation result has a line referencing a define scoped
        /// as TakeOffDefine, records the define name's leading segment under the group resource's
        /// name. Every group resource here must have a result in the context that is an
        /// IGroupResourceCalculationResult, or the indexer or cast throws. The return value is the
        /// union of all sets in the dictionary, including entries it held before the call.
        /// </summary>
        internal static IEnumerable<string> GetTakeOffSetReferenceNames(
            Dictionary<Guid, IResource> resourceDictionary,
            IResourceLookupContext resourceLookupContext,
            Dictionary<string, HashSet<string>> takeOffSetReferenceResourceDependencies)
        {
            resourceDictionary.Values.OfType<IGroupResource>()
                .Where(resource =>
                    ((IGroupResourceCalculationResult)resourceLookupContext
                        .ResourceResultsById[resource.Id])
                        .CostEstimateCalculationResult
                        .LineResults
                        .Any(result =>
                            result.ReferencedDefines.Values.Any(d => d.Scope is DefinedValueType.TakeOffDefine)))
                .ForEach(groupResource =>
                {
                    ((IGroupResourceCalculationResult)resourceLookupContext
                        .ResourceResultsById[groupResource.Id])
                        .CostEstimateCalculationResult
                        .LineResults
                        .SelectMany(lr => lr.ReferencedDefines.Values.Where(d => d.Scope is DefinedValueType.TakeOffDefine))
                        .ForEach(d =>
                        {
                            // Keeps the text before the first dot: "Walls.Area" gives "Walls", and
                            // a name without a dot is kept whole.
                            var name = d.Name.Split('.')[0];
                            // Creates the group's set on its first take-off name. Later names are
                            // added to that set, and the HashSet drops repeats.
                            if (!takeOffSetReferenceResourceDependencies.TryGetValue(groupResource.Name, out _))
                            {
                                takeOffSetReferenceResourceDependencies[groupResource.Name] = new HashSet<string>();
                            }
                            takeOffSetReferenceResourceDependencies[groupResource.Name].Add(name);
                        });
                });

            return takeOffSetReferenceResourceDependencies.SelectMany(i => i.Value).ToHashSet();
        }

        /// <summary>
        /// Each template id must exist both among the project's templates and among the calculation
        /// sheet results keyed by TemplateId. A missing id throws KeyNotFoundException from the
        /// indexer.
        /// </summary>
        public List<ResourceTemplateClipboardModel> GetTemplates(Guid projectId, List<Guid> templatesReferenced)
        {
            var templates = _templatesRepository.GetForRead(projectId, false).Items
                .ToDictionaryWithCapacity(i => i.Id);

            var results = _calculationSheetResultsRepository.GetForRead(projectId, false).Items
                .ToDictionaryWithCapacity(i => i.TemplateId);

            return templatesReferenced
                .Distinct()
                .Select(templateId => _templateClipboardDomainService.ToClipboardModel(templates[templateId], results[templateId]))
                .ToList();
        }

        /// <summary>
        /// Finds the group resource by name, taking the first match. A match that is not an
        /// IUpdatableGroupResource becomes null through `as` and gets the same "not found" error as
        /// no match.
        /// </summary>
        public GetQuestionDefinesForGroupResourceResponse GetQuestionDefines(
            RequestBase<GetQuestionDefinesForGroupResourceRequest> request)
        {
            var groupResource =
                _resourceScheduleRepository
                    .GetForRead(request.CurrentContext.ProjectId, false)
                    .ItemsById
                    .Values
                    .FirstOrDefault(r => r.Name == request.Request.GroupResourceName) as IUpdatableGroupResource;

            if (groupResource == null)
            {
                throw new ExpertEstimationException("Group Resource not found.");
            }
            if (groupResource.CostEstimate == null)
            {
                throw new ExpertEstimationException("Group Resource Cost Estimate not found.");
            }

            var questionDefines = _questionDefineDtoDomainService.ToDto(groupResource.CostEstimate.QuestionDefines);
            return new GetQuestionDefinesForGroupResourceResponse
            {
                QuestionDefines = questionDefines
            };
        }

        /// <summary>
        /// Gathers assignments from every registered locator into one array.
        /// </summary>
        public ResourceAssignmentResultDto[] GetResourceAssignments(Guid projectId)
        {
            return _resourceAssignmentLocators
                .SelectMany(locator => locator.LocateResourceAssignments(projectId))
                .ToArray();
        }

        /// <summary>
        /// Walks first-level resources depth first, adding nested resources before the group that
        /// uses them. Only instances of the GroupResource class are expanded, and lines whose
        /// resource id is absent from the lookup context are skipped. A group reached from several
        /// places is expanded each time, but the dictionary keeps only its first entry.
        /// </summary>
        private static void CopyResources(
            IResourceLookupContext resourceLookupContext,
            IUpdatableResource[] resourcesToProcess,
            IDictionary<Guid, IResource> resourceDictionary)
        {
            foreach (var resource in resourcesToProcess)
            {
                if (resource is GroupResource groupResource)
                {
                    var nestedResources = groupResource.CostEstimate.Lines
                        .Where(l =>
                            l.ResourceId.IsNotNullOrEmpty() && resourceLookupContext.ResourcesById.ContainsKey(l.ResourceId.Value))
                        .Select(l => resourceLookupContext.ResourcesById[l.ResourceId.Value])
                        .ToArray();

                    CopyResources(resourceLookupContext, nestedResources, resourceDictionary);
                }

                // Added after its nested resources have been processed.
                AddResourceIfNotAlreadyCopied(resourceDictionary, resource.Id, resource);
            }
        }

        /// <summary>
        /// The first entry for an id wins, and later copies are ignored.
        /// </summary>
        private static void AddResourceIfNotAlreadyCopied(IDictionary<Guid, IResource> resourceDictionary, Guid resourceId, IResource item)
        {
            if (resourceDictionary.ContainsKey(resourceId))
                return;

            resourceDictionary.Add(resourceId, item);
        }

        /// <summary>
        /// Gets the project's resource user columns and the copied resources, and returns the
        /// clipboard models that ExtractUserDefinedColumnsForClipboard.Execute produces from them.
        /// </summary>
        private static List<UserDefinedColumnClipboardModel> ExtractReferencedUserDefinedColumns(
            IEnumerable<UserColumn> userDefinedColumns, IEnumerable<IReferenceUserDefinedColumns> resources)
        {
            return ExtractUserDefinedColumnsForClipboard.Execute(userDefinedColumns, resources);
        }
    }
}
