/*
 * Keeps the open project's resources and category folders, and those of its linked projects, in
 * separate local and linked dictionaries guarded by _cacheLock. Load clears the cache, runs its
 * server queries outside the lock, then fills the maps. Most notices go through Apply, which finds
 * each id in the local map then the linked one, changes the model under the lock and returns the
 * ids found for the client message sent afterwards. Folder paths are built from parent chains and
 * copied onto resources. Command methods throw through EnsureSucceeded on a failed response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Client cache of the open project's resources and category folders, and of those of its
    /// linked projects (read only here). Load reads them from the resource query service; server
    /// notices keep them current, for the open project and for the linked projects whose messages
    /// the client subscribes to, and each applied notice is republished as a client message so
    /// views need not subscribe to server messages. Adds, clones and pastes go through the resource
    /// command service and are taken into the cache from the response, so the caller can use the
    /// new model at once; the notice that follows finds it already there.
    /// </summary>
    public class ResourceProvider : IResourceProvider,
        IHandle<ResourcesUpdatedMessage>,
        IHandle<ResourceNamesChangedMessage>,
        IHandle<ResourceFolderUpdateMessage>,
        IHandle<ResourceFolderAllocationChangedMessage>,
        IHandle<ResourceFolderAllocationsChangedMessage>,
        IHandle<ResourceResultsCalculatedMessage>,
        IHandle<ResourceUseInProjectCalculatedMessage>,
        IHandle<ResourceTypeChangedMessage>,
        IHandle<ResourceUnitsChangedMessage>,
        IHandle<ResourceStateUpdatedMessage>,
        IHandle<ResourceCarbonProfileAllocationsChangedMessage>,
        IHandle<GroupResourceCostEstimatesUpdatedMessage>,
        IHandle<GroupResourceManagedDefinesUpdatedMessage>,
        IHandle<BaseResourceBaseRateUpdatedMessage>,
        IHandle<BaseResourceSellRateUpdatedMessage>,
        IHandle<BaseResourceAppliedFactorUpdatedMessage>,
        IHandle<BaseResourceTaxImpostUpdatedMessage>,
        IHandle<BaseResourceRateAdjustmentUpdatedMessage>,
        IHandle<BaseResourceIsQuotedRateUpdatedMessage>,
        IHandle<BaseResourceSuppliersUpdatedMessage>,
        IHandle<GroupResourceBaseQuanityUpdatedMessage>,
        IHandle<GroupResourceDurationChangedMessage>,
        IHandle<GroupResourceDurationTypeChangedMessage>,
        IHandle<ResourceTemplateIdChangedMessage>,
        IHandle<ResourceUnitPerUnitAddedMessage>,
        IHandle<ResourceUnitPerUnitChangedMessage>,
        IHandle<ResourceUnitPerUnitCommentChangedMessage>,
        IHandle<ResourceUnitPerUnitMultiplierChangedMessage>,
        IHandle<ResourceUnitPerUnitRemovedMessage>,
        IHandle<ResourceUserColumnValuesChangedMessage>,
        IHandle<ResourceBaseRateLinkedToNamedCellChangedMessage>,
        IHandle<ResourceSellRateLinkedToNamedCellChangedMessage>,
        IHandle<ResourceProjectSourceChangedMessage>,
        IHandle<ResourceUsedInQuoteUpdatedMessage>,
        IHandle<LinkedProjectOtherResourceTypeTitleChangedMessage>,
        IHandle<LinkedProjectsUpdatedMessage>,
        IHandle<GetResourcesRequest>
    {
        private const char FolderPathSeparator = '\\';

        private readonly IResourceQueryService _resourceQueryService;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly IResourceCalculationTemplateCommandService _resourceCalculationTemplateCommandService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IClientEventBroker _clientEventBroker;

        /// <summary>
        /// Guards every map below. Readers get copies taken under it, never the live maps.
        /// </summary>
        private readonly object _cacheLock = new object();
        // Resources of the open project, keyed by resource id. FindResource looks here before the
        // linked map, so a local model wins when an id is in both.
        private readonly Dictionary<Guid, ResourceModel> _localResources = new Dictionary<Guid, ResourceModel>();
        // Resources of linked projects. Load and the linked-projects refresh leave out any id
        // already held locally.
        private readonly Dictionary<Guid, ResourceModel> _linkedResources = new Dictionary<Guid, ResourceModel>();
        private readonly Dictionary<Guid, FolderModel> _localFolders = new Dictionary<Guid, FolderModel>();
        private readonly Dictionary<Guid, FolderModel> _linkedFolders = new Dictionary<Guid, FolderModel>();
        // The label a linked project uses for its other resource type, keyed by that project's id.
        private readonly Dictionary<Guid, string> _linkedProjectOtherResourceTypeTitleById = new Dictionary<Guid, string>();
        // Stamped into each resource and folder model when it is created. IsLinkedProject compares
        // notice project ids against it. It is Guid.Empty before a load and after Clear.
        private Guid _projectId;
        private bool _isLoaded;

        public ResourceProvider(IResourceQueryService resourceQueryService,
            IResourceCommandService resourceCommandService,
            IResourceCalculationTemplateCommandService resourceCalculationTemplateCommandService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IClientEventBroker clientEventBroker)
        {
            _resourceQueryService = resourceQueryService;
            _resourceCommandService = resourceCommandService;
            _resourceCalculationTemplateCommandService = resourceCalculationTemplateCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Every assignment publishes a status message, even when the value does not change.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new ResourceProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            lock (_cacheLock)
            {
                _localResources.Clear();
                _linkedResources.Clear();
                _localFolders.Clear();
                _linkedFolders.Clear();
                _linkedProjectOtherResourceTypeTitleById.Clear();
                // With _projectId back at Guid.Empty, IsLinkedProject treats any notice that names
                // a project as linked until the next Load. For example, a notice for project P
                // gives P != Empty and P != Empty, so it is linked.
                _projectId = Guid.Empty;
            }
            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            Clear();

            // Status order on a full load: Initial (from Clear), Loading, Loaded. A cancelled load
            // ends with Initial and an empty cache.
            _clientEventBroker.PublishClientMessage(new ResourceProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));
            // Cancellation is checked before any query and again after all of them. A cancel that
            // arrives mid-query still waits for the remaining queries.
            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            // Read before the queries. It decides which folders count as local and is stamped into
            // each model built below.
            var projectId = _currentProjectInformationProvider.ProjectId;
            // A null schedule or a null list counts as no resources. The same rule applies to each
            // query below.
            var resources = _resourceQueryService.GetResourceSchedule(new GetResourceScheduleRequest()).ResourceSchedule?.Resources
                            ?? new List<ResourceDto>();
            var linkedResources = _resourceQueryService.GetResourceLookupsFromLinkedProjects(new GetResourceLookupsFromLinkedProjectsRequest()).Resources
                                  ?? new List<ResourceDto>();
            // The folder query answers the project's own folders followed by those of its linked
            // projects; each folder carries the project it belongs to.
            var folders = _resourceQueryService.GetFolders(new GetFoldersRequest()).Folders ?? new List<FolderDto>();
            var otherTitles = _resourceQueryService.GetOtherTitleForLinkedProjects(new GetOtherTitleForLinkedProjectsRequest()).OtherTitleForLinkedProjects
                              ?? new List<ProjectOtherResourceTypeLabelDto>();

            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            lock (_cacheLock)
            {
                // Set before any model is built, because CreateFolderModel and CreateResourceModel
                // stamp it into their models.
                _projectId = projectId;

                // A folder goes to the local map only when its ProjectId equals the open project's
                // id. Anything else is filed as linked.
                foreach (var folder in folders)
                {
                    (folder.ProjectId == projectId ? _localFolders : _linkedFolders)[folder.Id] = CreateFolderModel(folder);
                }

                // Paths are built before any resource is created, because CreateResourceModel
                // copies its folder's path at once. Each map is walked on its own, so a parent is
                // looked up only among folders of the same map.
                UpdateFolderPaths(_localFolders);
                UpdateFolderPaths(_linkedFolders);

                foreach (var resource in resources)
                {
                    _localResources[resource.Id] = CreateResourceModel(resource, false);
                }

                // A linked resource whose id is also local is dropped, and the local copy stands.
                foreach (var resource in linkedResources.Where(r => !_localResources.ContainsKey(r.Id)))
                {
                    _linkedResources[resource.Id] = CreateResourceModel(resource, true);
                }

                foreach (var title in otherTitles)
                {
                    // When the query lists a project twice, the later title is kept.
                    _linkedProjectOtherResourceTypeTitleById[title.Projectid] = title.OtherResourceTypeTitle;
                }
            }

            // Set after the lock is released. The setter publishes the Loaded status.
            IsLoaded = true;
        }

        #region Reads

        public bool NoResourcesExist
        {
            get
            {
                lock (_cacheLock)
                {
                    // Counts local resources only. Linked ones do not count.
                    return _localResources.Count == 0;
                }
            }
        }

        public IDictionary<string, ResourceModel> GetLocalResourcesByName()
        {
            lock (_cacheLock)
            {
                // Resource names are unique in a project; should two ever clash, the later one wins
                // instead of the lookup failing.
                var byName = new Dictionary<string, ResourceModel>(_localResources.Count);
                // Resources with a null name are left out, since a dictionary key cannot be null.
                // Keys use the default, case-sensitive string comparer.
                foreach (var resource in _localResources.Values.Where(r => r.Name != null))
                {
                    byName[resource.Name] = resource;
                }

                return byName;
            }
        }

        public IDictionary<Guid, ResourceModel> GetLocalResourcesById()
        {
            lock (_cacheLock)
            {
                // The dictionary is a copy, but the models in it are the cached instances that the
                // notice handlers keep changing.
                return new Dictionary<Guid, ResourceModel>(_localResources);
            }
        }

        public ResourceModel[] GetLocalResources()
        {
            lock (_cacheLock)
            {
                return _localResources.Values.ToArray();
            }
        }

        public IReadOnlyDictionary<string, string> GetLocalResourceUnitsPerUnitColumnNamesByUnit()
        {
            lock (_cacheLock)
            {
                var columnNamesByUnit = new Dictionary<string, string>();
                // Blank units are skipped. The first resource met with a unit decides that unit's
                // column name, and later entries with the same unit are ignored.
                foreach (var unitPerUnit in _localResources.Values.SelectMany(r => r.UnitsPerUnit).Where(u => !string.IsNullOrWhiteSpace(u.Unit)))
                {
                    if (!columnNamesByUnit.ContainsKey(unitPerUnit.Unit))
                    {
                        columnNamesByUnit.Add(unitPerUnit.Unit, unitPerUnit.GetColumnName());
                    }
                }

                return columnNamesByUnit;
            }
        }

        public string[] GetLocalResourceUnitsPerUnitNames()
        {
            lock (_cacheLock)
            {
                // Distinct is case-sensitive but the sort ignores case, so units m and M both
                // appear, next to each other.
                return _localResources.Values.SelectMany(r => r.UnitsPerUnit)
                                      .Select(u => u.Unit)
                                      .Where(u => !string.IsNullOrWhiteSpace(u))
                                      .Distinct()
                                      .OrderBy(u => u, StringComparer.CurrentCultureIgnoreCase)
                                      .ToArray();
            }
        }

        public ResourceModel[] GetLocalAndLinkedResources()
        {
            lock (_cacheLock)
            {
                return _localResources.Values.Concat(_linkedResources.Values).ToArray();
            }
        }

        public IDictionary<Guid, ResourceModel> GetLocalAndLinkedResourcesById()
        {
            lock (_cacheLock)
            {
                // Starts from the linked resources and then writes the local ones over them, so a
                // local model wins on a shared id.
                var byId = new Dictionary<Guid, ResourceModel>(_linkedResources);
                foreach (var resource in _localResources)
                {
                    byId[resource.Key] = resource.Value;
                }

                return byId;
            }
        }

        public FolderModel[] GetLocalCategoryFolders()
        {
            lock (_cacheLock)
            {
                return _localFolders.Values.ToArray();
            }
        }

        public FolderModel[] GetLocalAndLinkedCategoryFolders()
        {
            lock (_cacheLock)
            {
                return _localFolders.Values.Concat(_linkedFolders.Values).ToArray();
            }
        }

        public IEnumerable<ResourceModel> GetResources(ISet<Guid> ids)
        {
            lock (_cacheLock)
            {
                // Ids with no cached resource are skipped.
                return ids.Select(FindResource).Where(r => r != null).ToArray();
            }
        }

        public ResourceModel? GetModelById(Guid id)
        {
            lock (_cacheLock)
            {
                return FindResource(id);
            }
        }

        public bool TryGetResourceModel(Guid id, out ResourceModel? resourceModel)
        {
            // Takes the cache lock through GetModelById.
            resourceModel = GetModelById(id);
            return resourceModel != null;
        }

        public bool TryGetFolderModel(Guid id, out FolderModel? folderModel)
        {
            lock (_cacheLock)
            {
                // Local folders are searched first. The linked map is tried only when the id is
                // not local.
                if (!_localFolders.TryGetValue(id, out folderModel))
                {
                    _linkedFolders.TryGetValue(id, out folderModel);
                }

                return folderModel != null;
            }
        }

        public IDictionary<Guid, string> LinkedProjectOtherResourceTypeTitleById
        {
            get
            {
                lock (_cacheLock)
                {
                    return new Dictionary<Guid, string>(_linkedProjectOtherResourceTypeTitleById);
                }
            }
        }

        public List<string> GetTakeOffReferenceNames(IEnumerable<Guid> resourceIds)
        {
            // Asked of the server on every call, with no cache and no lock. A null answer gives an
            // empty list.
            return _resourceQueryService.GetTakeOffReferenceName(new GetTakeOffReferenceNameRequest { ResourceIds = resourceIds.ToList() })
                                        .TakeOffReferenceNames ?? new List<string>();
        }

        public ResourceAssignmentResultDto[] GetResourceAssignments()
        {
            // A null assignment list gives an empty array.
            return _resourceQueryService.GetResourceAssignments(new GetResourceAssignmentsRequest())
                                        .ResourceAssignments?.ToArray() ?? Array.Empty<ResourceAssignmentResultDto>();
        }

        #endregion Reads

        #region Commands

        // Unlike CloneResourceWithDto, a response without a resource returns null here rather than
        // throwing. A failed response still throws through EnsureSucceeded.
        public ResourceModel? AddResourceWithDto(ResourceDto newResource, Guid? lockScope = null)
        {
            var response = EnsureSucceeded(
                _resourceCommandService.AddResourceWithDto(new AddResourceWithDtoRequest { NewResource = newResource, LockScope = lockScope }),
                "The resource could not be added");

            if (response.NewResource == null)
            {
                return null;
            }

            // The answer holds no state, group flag or code: when the server's push of the new
            // resource came first, the cached resource is kept as the push gave it.
            lock (_cacheLock)
            {
                // When the model is created here from the response, a later push for the same id
                // updates this same instance through AddOrUpdate, so callers keep a valid
                // reference.
                return _localResources.TryGetValue(response.NewResource.Id, out var pushed) ? pushed : AddOrUpdate(_localResources, response.NewResource, false);
            }
        }

        public Guid CloneResourceWithDto(Guid sourceResourceId, ResourceDto newResource, Guid? lockScope = null)
        {
            var response = EnsureSucceeded(
                _resourceCommandService.CloneResourceWithDto(new CloneResourceWithDtoRequest
                {
                    SourceResourceId = sourceResourceId,
                    Resource = newResource,
                    LockScope = lockScope
                }),
                "The resource could not be cloned");

            if (response.NewResource == null)
            {
                throw new ExpertEstimationException("The resource could not be cloned: the server returned no resource.");
            }

            // If the push already cached the resource, AddOrUpdate refreshes that model from the
            // response rather than replacing it.
            return AddOrUpdateLocalResource(response.NewResource).Id;
        }

        public ResourcePasteResponse PasteResources(
            IEnumerable<ResourcePasteRequestDto> newResources,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines,
            IEnumerable<TakeOffSetPasteRequest> newTakeOffSets,
            IEnumerable<ResourceTemplatePasteRequest> newTemplates,
            CodeSetsPasteContext codeSetsPasteContext,
            Guid? lockScope = null)
        {
            // Null inputs become empty lists, and the server always gets lists.
            var globalDefines = newGlobalDefines?.ToList() ?? new List<GlobalDefinePasteRequestDto>();
            var templates = newTemplates?.ToList() ?? new List<ResourceTemplatePasteRequest>();

            // Pasted resources find their templates by name, so the templates are pasted first.
            // The defines go along only so template formulas follow renamed defines; the caller
            // creates the defines and take-off sets themselves.
            if (templates.Count > 0)
            {
                // A failure here throws before any resource is sent.
                EnsureSucceeded(
                    _resourceCalculationTemplateCommandService.PasteTemplates(new PasteTemplatesRequest
                    {
                        PasteRequests = templates,
                        NewGlobalDefines = globalDefines
                    }),
                    "The resource templates could not be pasted");
            }

            // With no resources, an empty response is returned, even though any templates have
            // already been pasted above.
            var resources = newResources?.ToList() ?? new List<ResourcePasteRequestDto>();
            if (resources.Count == 0)
            {
                return new ResourcePasteResponse();
            }

            // A failure here throws after any templates were pasted by the call above.
            var response = EnsureSucceeded(
                _resourceCommandService.Paste(new PasteRequest
                {
                    Resources = resources,
                    NewGlobalDefines = globalDefines,
                    NewTakeOffSets = newTakeOffSets?.ToList() ?? new List<TakeOffSetPasteRequest>(),
                    CodeSets = codeSetsPasteContext ?? new CodeSetsPasteContext(),
                    LockScope = lockScope
                }),
                "The resources could not be pasted");

            // Only the inserted resources are taken into the cache. The rest of the response goes
            // back to the caller untouched.
            foreach (var inserted in response.InsertedResources?.Values ?? Enumerable.Empty<ResourceDto>())
            {
                AddOrUpdateLocalResource(inserted);
            }

            return response;
        }

        #endregion Commands

        #region Messages

        [HandleInBackground]
        public void Handle(ResourcesUpdatedMessage message)
        {
            var created = new HashSet<Guid>();
            var updated = new HashSet<Guid>();
            var removed = new HashSet<Guid>();

            lock (_cacheLock)
            {
                // The whole notice goes to one map, chosen by its ProjectId.
                var isLinked = IsLinkedProject(message.ProjectId);
                var resources = isLinked ? _linkedResources : _localResources;

                foreach (var dto in OrEmpty(message.CreatedById?.Values))
                {
                    // Created and updated entries both go through AddOrUpdate. A created id
                    // already cached, for instance by AddResourceWithDto, is updated in place and
                    // still reported as created.
                    AddOrUpdate(resources, dto, isLinked);
                    created.Add(dto.Id);
                }

                foreach (var dto in OrEmpty(message.UpdatedById?.Values))
                {
                    AddOrUpdate(resources, dto, isLinked);
                    updated.Add(dto.Id);
                }

                foreach (var id in OrEmpty(message.RemovedById?.Keys))
                {
                    // Ids not in the cache are still reported, so views drop their rows as well.
                    resources.Remove(id);
                    // The id is recorded whether or not the map held it.
                    removed.Add(id);
                }
            }

            // The created and removed messages are sent only when non-empty. The combined
            // ResourcesChangedClientMessage is sent every time, even when all three sets are
            // empty.
            if (created.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourceModelsCreatedClientMessage(created.ToArray()));
            }

            if (removed.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourceModelsRemovedClientMessage(removed.ToArray()));
            }

            _clientEventBroker.PublishClientMessage(new ResourcesChangedClientMessage(removed, updated, created, message.LockScope));
        }

        [HandleInBackground]
        public void Handle(ResourceNamesChangedMessage message)
        {
            // Renames are collected under the lock and published after it is released.
            var renames = new List<ResourceRenamedClientMessage>();
            lock (_cacheLock)
            {
                foreach (var pair in OrEmpty(message.NewResourceNamesById))
                {
                    var resource = FindResource(pair.Key);
                    // Unknown ids and names that did not change are skipped. Each client message
                    // carries the old name, read before SetName overwrites it.
                    if (resource == null || resource.Name == pair.Value)
                    {
                        continue;
                    }

                    renames.Add(new ResourceRenamedClientMessage(resource.Id, resource.Name, pair.Value));
                    resource.SetName(pair.Value);
                }
            }

            renames.ForEach(_clientEventBroker.PublishClientMessage);
            if (renames.Count > 0)
            {
                PublishResourcesUpdated(renames.Select(r => r.ResourceId));
            }
        }

        [HandleInBackground]
        public void Handle(ResourceFolderUpdateMessage message)
        {
            // Null lists count as empty. They are turned into arrays because each is read more
            // than once below.
            var created = OrEmpty(message.Created).ToArray();
            var updated = OrEmpty(message.Updated).ToArray();
            var removed = OrEmpty(message.Removed).ToArray();

            // Views are told before the folders go, while they can still find them.
            if (removed.Length > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourceFoldersAboutToBeRemovedClientMessage(removed.Select(f => f.Id).ToArray()));
            }

            lock (_cacheLock)
            {
                // The map is chosen once, for the whole notice.
                var folders = IsLinkedProject(message.ProjectId) ? _linkedFolders : _localFolders;

                // Created and updated folders are handled alike: a cached folder is updated from
                // its DTO, and an unknown one is added.
                foreach (var dto in created.Concat(updated))
                {
                    if (folders.TryGetValue(dto.Id, out var folder))
                    {
                        folder.UpdateFromDto(dto);
                    }
                    else
                    {
                        folders[dto.Id] = CreateFolderModel(dto);
                    }
                }

                foreach (var dto in removed)
                {
                    // Resources still allocated to a removed folder keep their last path, because
                    // SetFolderPath changes nothing when their folder is gone.
                    folders.Remove(dto.Id);
                }

                // Renaming or moving one folder changes the path of every folder below it, so the
                // whole map is redone. Then every resource, local and linked, copies its folder's
                // path again.
                UpdateFolderPaths(folders);
                UpdateResourceFolderPaths();
            }

            _clientEventBroker.PublishClientMessage(new ResourceFolderUpdateClientMessage(created, updated, removed, message.CreatingLockScope));
        }

        [HandleInBackground]
        public void Handle(ResourceFolderAllocationChangedMessage message)
        {
            // A single allocation is wrapped in a one-entry map and takes the same path as a
            // batch.
            ApplyFolderAllocations(new Dictionary<Guid, Guid> { { message.EntityId, message.NewFolderId } });
        }

        [HandleInBackground]
        public void Handle(ResourceFolderAllocationsChangedMessage message)
        {
            ApplyFolderAllocations(message.ResourceIdToFolderIdMapping ?? new Dictionary<Guid, Guid>());
        }

        [HandleInBackground]
        public void Handle(ResourceResultsCalculatedMessage message)
        {
            var calculatedIds = new List<Guid>();
            lock (_cacheLock)
            {
                foreach (var result in OrEmpty(message.ResourceResults))
                {
                    var resource = FindResource(result.Id);
                    if (resource == null)
                    {
                        continue;
                    }

                    resource.UpdateFromDto(result);
                    calculatedIds.Add(result.Id);
                }
            }

            // Published even when no listed resource was cached.
            _clientEventBroker.PublishClientMessage(new ResourceResultsCalculatedClientMessage(calculatedIds.ToArray()));
        }

        [HandleInBackground]
        public void Handle(ResourceUseInProjectCalculatedMessage message)
        {
            var changedIds = new List<Guid>();
            lock (_cacheLock)
            {
                foreach (var result in OrEmpty(message.ResourceResults))
                {
                    // Only resources whose usage really changed are reported.
                    var resource = FindResource(result.Id);
                    if (resource != null && resource.UpdateFromDto(result))
                    {
                        changedIds.Add(result.Id);
                    }
                }
            }

            if (changedIds.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourceUseInProjectCalculatedClientMessage(changedIds.ToArray()));
            }
        }

        [HandleInBackground]
        public void Handle(ResourceTypeChangedMessage message)
        {
            // A type change sends one message with all found ids, then one more per resource.
            var ids = Apply(message.ResourceTypesChanged, (r, type) => r.ResourceType = type);
            _clientEventBroker.PublishClientMessage(new ResourceTypesChangedClientMessage(ids));
            foreach (var id in ids)
            {
                _clientEventBroker.PublishClientMessage(new ResourceModelResourceTypeChangedClientMessage(id));
            }
        }

        [HandleInBackground]
        public void Handle(ResourceUnitsChangedMessage message)
        {
            // Only ids found in the cache are reported. The message is sent even when that list is
            // empty.
            var ids = Apply(message.ResourceUnitByResourceId, (r, unit) => r.Unit = unit);
            _clientEventBroker.PublishClientMessage(new ResourceUnitsChangedClientMessage(ids));
        }

        [HandleInBackground]
        public void Handle(ResourceStateUpdatedMessage message)
        {
            var ids = Apply(message.ResourceStateByResourceId, (r, state) => r.State = state);
            _clientEventBroker.PublishClientMessage(new ResourceStatesChangedClientMessage(ids));
        }

        [HandleInBackground]
        public void Handle(ResourceCarbonProfileAllocationsChangedMessage message)
        {
            // A resource listed twice keeps its last allocations.
            var allocationsByResourceId = new Dictionary<Guid, CarbonProfileAllocationDto[]>();
            foreach (var allocation in OrEmpty(message.ResourceCarbonAllocations))
            {
                // Entries with a resource id not in the cache are dropped later by Apply.
                allocationsByResourceId[allocation.ResourceId] = allocation.CarbonAllocations;
            }

            var ids = Apply(allocationsByResourceId, (r, allocations) => r.UpdateCarbonProfileAllocations(allocations));
            _clientEventBroker.PublishClientMessage(new ResourceCarbonAllocationsChangedClientMessage(ids));
        }

        public void Handle(GroupResourceCostEstimatesUpdatedMessage message)
        {
            // The cache holds no cost estimate lines; the notice is only forwarded.
            _clientEventBroker.PublishClientMessage(new GroupResourceCostEstimatesUpdatedClientMessage(message.UpdatedGroupResourceIds ?? new HashSet<Guid>()));
        }

        public void Handle(GroupResourceManagedDefinesUpdatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new GroupResourceManagedDefinesUpdatedClientMessage(message.ResourceId, message.ManagedDefines));
        }

        [HandleInBackground]
        public void Handle(BaseResourceBaseRateUpdatedMessage message)
        {
            // PublishResourcesUpdated sends nothing when no id was found. The rate handlers below
            // rely on the same rule.
            PublishResourcesUpdated(Apply(message.UpdatedResourceRatesById, (r, rate) => r.BaseRate = rate));
        }

        [HandleInBackground]
        public void Handle(BaseResourceSellRateUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedSellRatesById, (r, rate) => r.SellRate = rate));
        }

        [HandleInBackground]
        public void Handle(BaseResourceAppliedFactorUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedAppliedFactorsById, (r, factor) => r.AppliedFactor = factor));
        }

        [HandleInBackground]
        public void Handle(BaseResourceTaxImpostUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedTaxImpostsById, (r, taxImpost) => r.TaxImpost = taxImpost));
        }

        [HandleInBackground]
        public void Handle(BaseResourceRateAdjustmentUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedRateAdjustmentsById, (r, adjustment) => r.RateAdjustment = adjustment));
        }

        [HandleInBackground]
        public void Handle(BaseResourceIsQuotedRateUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.IsQuotedRatesById, (r, isQuotedRate) => r.IsQuotedRate = isQuotedRate));
        }

        [HandleInBackground]
        public void Handle(BaseResourceSuppliersUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedSuppliersById, (r, supplier) => r.Supplier = supplier));
        }

        [HandleInBackground]
        public void Handle(GroupResourceBaseQuanityUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.UpdatedBaseQuantitiesById, (r, quantity) => r.SetQuantity(quantity)));
        }

        [HandleInBackground]
        public void Handle(GroupResourceDurationChangedMessage message)
        {
            var ids = Apply(message.ResourceDurations, (r, duration) => r.SetDuration(duration));
            // The duration and duration-type notices both end in the same client message, which is
            // sent even when empty.
            _clientEventBroker.PublishClientMessage(new ResourceDurationChangedClientMessage(new HashSet<Guid>(ids)));
        }

        [HandleInBackground]
        public void Handle(GroupResourceDurationTypeChangedMessage message)
        {
            var ids = Apply(message.ResourceDurationTypes, (r, durationType) => r.SetDurationType(durationType));
            _clientEventBroker.PublishClientMessage(new ResourceDurationChangedClientMessage(new HashSet<Guid>(ids)));
        }

        [HandleInBackground]
        public void Handle(ResourceTemplateIdChangedMessage message)
        {
            PublishResourcesUpdated(Apply(message.ResourceTemplateIds, (r, templateId) => r.SetResourceTemplateId(templateId)));
        }

        [HandleInBackground]
        public void Handle(ResourceUnitPerUnitAddedMessage message)
        {
            PublishUnitsPerUnitUpdated(Apply(message.UnitPerUnitByResourceId, (r, unit) => r.AddResourceUnitPerUnit(unit)));
        }

        [HandleInBackground]
        public void Handle(ResourceUnitPerUnitChangedMessage message)
        {
            // The notice carries the resource's whole list, which replaces the cached one.
            PublishUnitsPerUnitUpdated(Apply(message.UnitPerUnitByResourceId, (r, units) =>
            {
                // Clearing first makes the notice's list the whole content. A null entry leaves
                // the resource with no units per unit.
                r.UnitsPerUnit.Clear();
                foreach (var unit in units?.UnitsPerUnits ?? Array.Empty<UnitPerUnitDto>())
                {
                    r.AddResourceUnitPerUnit(unit);
                }
            }));
        }

        [HandleInBackground]
        public void Handle(ResourceUnitPerUnitCommentChangedMessage message)
        {
            PublishUnitsPerUnitUpdated(Apply(message.UnitPerUnitByResourceId, (r, unit) => r.SetResourceUnitPerUnitComment(unit.Id, unit.Comment)));
        }

        [HandleInBackground]
        public void Handle(ResourceUnitPerUnitMultiplierChangedMessage message)
        {
            PublishUnitsPerUnitUpdated(Apply(message.UnitPerUnitByResourceId, (r, unit) => r.SetResourceUnitPerUnitMultiplier(unit.Id, unit.UnitMultiplier)));
        }

        [HandleInBackground]
        public void Handle(ResourceUnitPerUnitRemovedMessage message)
        {
            PublishUnitsPerUnitUpdated(Apply(message.RemovedUnitPerUnitByResourceId, (r, removed) =>
            {
                // A null removal entry removes nothing, but the resource is still reported as
                // updated.
                foreach (var unitId in removed?.UnitPerUnitIds ?? new List<Guid>())
                {
                    r.RemoveResourceUnitPerUnit(unitId);
                }
            }));
        }

        [HandleInBackground]
        public void Handle(ResourceUserColumnValuesChangedMessage message)
        {
            // A null values entry is passed on as null to UpdateUserColumnValues.
            var ids = Apply(message.ColumnValuesByResourceId, (r, values) => r.UpdateUserColumnValues(values?.UserDefinedColumnValues));
            _clientEventBroker.PublishClientMessage(new ResourceUserColumnValuesChangedClientMessage { ResourcesThatChanged = ids });
        }

        [HandleInBackground]
        public void Handle(ResourceBaseRateLinkedToNamedCellChangedMessage message)
        {
            var ids = Apply(message.ResourceBaseRateExcelCellIdentifiers, (r, cell) => r.SetBaseRateExcelCellIdentifier(cell));
            // The flag tells views which link changed: true here for the base rate, false in the
            // next handler for the sell rate.
            _clientEventBroker.PublishClientMessage(new ResourceExcelLinksChangedClientMessage(ids, true));
        }

        [HandleInBackground]
        public void Handle(ResourceSellRateLinkedToNamedCellChangedMessage message)
        {
            var ids = Apply(message.ResourceSellRateExcelCellIdentifiers, (r, cell) => r.SetSellRateExcelCellIdentifier(cell));
            _clientEventBroker.PublishClientMessage(new ResourceExcelLinksChangedClientMessage(ids, false));
        }

        [HandleInBackground]
        public void Handle(ResourceProjectSourceChangedMessage message)
        {
            PublishResourcesUpdated(Apply(message.ResourceProjectSources, (r, source) => r.SetResourceProjectSource(source)));
        }

        [HandleInBackground]
        public void Handle(ResourceUsedInQuoteUpdatedMessage message)
        {
            PublishResourcesUpdated(Apply(message.ResourceComparisonIds, (r, comparisonId) => r.QuoteComparisonId = comparisonId));
        }

        public void Handle(LinkedProjectOtherResourceTypeTitleChangedMessage message)
        {
            lock (_cacheLock)
            {
                // Sets the title even for a project not seen before. No client message is sent.
                _linkedProjectOtherResourceTypeTitleById[message.LinkedProjectId] = message.OtherResourceTypeTitle;
            }
        }

        /// <summary>
        /// Linked projects were added or removed: their resources, folders and titles are read
        /// again, since the cached ones may belong to projects no longer linked.
        /// </summary>
        [HandleInBackground]
        /// <summary>
        /// Answers the reports' request for the project's own resources and category folders: from
        /// the cache when the request allows it and the cache is loaded, else after loading again.
        /// </summary>
        public void Handle(GetResourcesRequest request)
        {
            // Reloads when the request refuses cached data or the cache is not loaded. For
            // example, AllowCachedResources true on a loaded cache runs no query. The reload runs
            // on this handler's thread, cannot be cancelled, and sends its usual status messages.
            if (!request.AllowCachedResources || !IsLoaded)
            {
                Load(CancellationToken.None);
            }

            // Answers with local resources and folders only.
            request.Resources = GetLocalResources();
            request.Folders = GetLocalCategoryFolders();
            request.IsHandled = true;
        }

        public void Handle(LinkedProjectsUpdatedMessage message)
        {
            // Nothing happens before the first load, or when the notice names a project that is
            // neither empty nor the open one.
            if (!IsLoaded || IsLinkedProject(message.ProjectId))
            {
                return;
            }

            // All three queries run before the lock is taken. Folders come from a query for linked
            // projects only, so local folders are left alone.
            var linkedResources = _resourceQueryService.GetResourceLookupsFromLinkedProjects(new GetResourceLookupsFromLinkedProjectsRequest()).Resources
                                  ?? new List<ResourceDto>();
            var linkedFolders = _resourceQueryService.GetFoldersFromLinkedProjects(new GetFoldersFromLinkedProjectsRequest()).Folders
                                ?? new List<FolderDto>();
            var otherTitles = _resourceQueryService.GetOtherTitleForLinkedProjects(new GetOtherTitleForLinkedProjectsRequest()).OtherTitleForLinkedProjects
                              ?? new List<ProjectOtherResourceTypeLabelDto>();

            ISet<Guid> removed;
            ISet<Guid> created;
            lock (_cacheLock)
            {
                // The old linked ids are kept so the rebuilt map can be compared against them.
                var previousIds = new HashSet<Guid>(_linkedResources.Keys);

                // Both linked maps are rebuilt from scratch. Every linked model becomes a new
                // instance, even for a resource that is still linked.
                _linkedFolders.Clear();
                foreach (var folder in linkedFolders)
                {
                    _linkedFolders[folder.Id] = CreateFolderModel(folder);
                }

                // Linked folder paths are built before the linked resources, which copy them at
                // creation.
                UpdateFolderPaths(_linkedFolders);

                _linkedResources.Clear();
                foreach (var resource in linkedResources.Where(r => !_localResources.ContainsKey(r.Id)))
                {
                    _linkedResources[resource.Id] = CreateResourceModel(resource, true);
                }

                _linkedProjectOtherResourceTypeTitleById.Clear();
                foreach (var title in otherTitles)
                {
                    _linkedProjectOtherResourceTypeTitleById[title.Projectid] = title.OtherResourceTypeTitle;
                }

                // For example, old ids A and B and new ids B and C give removed A and created C. B
                // is in neither set, though its model was rebuilt.
                removed = new HashSet<Guid>(previousIds.Where(id => !_linkedResources.ContainsKey(id)));
                created = new HashSet<Guid>(_linkedResources.Keys.Where(id => !previousIds.Contains(id)));
            }

            if (removed.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourceModelsRemovedClientMessage(removed.ToArray()));
            }

            // Sent even when nothing changed, with no lock scope.
            _clientEventBroker.PublishClientMessage(new ResourcesChangedClientMessage(removed, new HashSet<Guid>(), created, null));
        }

        #endregion Messages

        #region Helpers

        // A notice naming no project, or the open project, counts as local; any other project id
        // counts as linked. For example, with _projectId P, a notice for P is local, one for
        // Guid.Empty is local, and one for Q is linked.
        private bool IsLinkedProject(Guid projectId)
        {
            // Notices that name no project are taken as the open project's own.
            return projectId != Guid.Empty && projectId != _projectId;
        }

        /// <summary>
        /// Call under the cache lock.
        /// </summary>
        private ResourceModel FindResource(Guid id)
        {
            // The local map is searched first, then the linked one. Null means neither map holds
            // the id.
            if (_localResources.TryGetValue(id, out var resource) || _linkedResources.TryGetValue(id, out resource))
            {
                return resource;
            }

            return null;
        }

        private ResourceModel CreateResourceModel(ResourceDto dto, bool isLinked)
        {
            // Built with the current _projectId, and the path is copied from the folder when that
            // folder is cached.
            var model = new ResourceModel(_projectId, dto, isLinked);
            SetFolderPath(model);
            return model;
        }

        private ResourceModel AddOrUpdateLocalResource(ResourceDto dto)
        {
            lock (_cacheLock)
            {
                return AddOrUpdate(_localResources, dto, false);
            }
        }

        /// <summary>
        /// Call under the cache lock.
        /// </summary>
        private ResourceModel AddOrUpdate(IDictionary<Guid, ResourceModel> resources, ResourceDto dto, bool isLinked)
        {
            // An existing model is updated in place, so held references stay valid. Its path is
            // copied again because the update may have moved it to another folder.
            if (resources.TryGetValue(dto.Id, out var model))
            {
                model.UpdateFromDto(dto);
                SetFolderPath(model);
                return model;
            }

            model = CreateResourceModel(dto, isLinked);
            resources[dto.Id] = model;
            return model;
        }

        private FolderModel CreateFolderModel(FolderDto dto)
        {
            // The resource type folders sit at the top and carry the type's name.
            var isBaseFolder = dto.ParentId == Guid.Empty && Enum.TryParse<ResourceType>(dto.Name, out _);
            // Only a folder with no parent can be a base folder. Enum.TryParse here matches the
            // name against ResourceType with case taken into account.
            return new FolderModel(dto.Id, dto.ParentId, dto.Name, dto.ProjectId, _projectId, isBaseFolder);
        }

        /// <summary>
        /// A folder's path is its ancestors' names and its own, from the top, joined by a
        /// backslash (the form the server reads a folder path in). Call under the cache lock.
        /// </summary>
        private static void UpdateFolderPaths(IDictionary<Guid, FolderModel> folders)
        {
            foreach (var folder in folders.Values)
            {
                var names = new List<string>();
                // The walk climbs parent ids to the top and inserts each name at the front. For
                // example, A above B above C gives A\B\C for C. A missing parent ends the walk, so
                // the path starts at the highest folder found. The depth limit stops a loop A to B
                // to A in a map of two folders after three names, giving A\B\A.
                var current = folder;
                // The depth limit keeps a broken parent chain from looping.
                while (current != null && names.Count <= folders.Count)
                {
                    names.Insert(0, current.Name);
                    current = current.ParentId == Guid.Empty ? null : folders.TryGetValue(current.ParentId, out var parent) ? parent : null;
                }

                // A folder with no parent gets just its own name as its path.
                folder.FolderPath = string.Join(FolderPathSeparator.ToString(), names);
            }
        }

        /// <summary>
        /// Call under the cache lock.
        /// </summary>
        private void SetFolderPath(ResourceModel resource)
        {
            // Both folder maps are searched, so a resource finds its folder whichever map holds
            // it. A resource whose folder is not cached keeps the path it had.
            if (_localFolders.TryGetValue(resource.FolderId, out var folder) || _linkedFolders.TryGetValue(resource.FolderId, out folder))
            {
                resource.FolderPath = folder.FolderPath;
            }
        }

        /// <summary>
        /// Call under the cache lock.
        /// </summary>
        private void UpdateResourceFolderPaths()
        {
            foreach (var resource in _localResources.Values.Concat(_linkedResources.Values))
            {
                SetFolderPath(resource);
            }
        }

        private void ApplyFolderAllocations(IDictionary<Guid, Guid> folderIdByResourceId)
        {
            Apply(folderIdByResourceId, (r, folderId) =>
            {
                // The path is copied at once, so it follows the new folder.
                r.FolderId = folderId;
                SetFolderPath(r);
            });

            // The published map is a copy of the whole input, so it includes resource ids the
            // cache does not hold.
            _clientEventBroker.PublishClientMessage(new ResourceFolderAllocationsUpdatedClientMessage(new Dictionary<Guid, Guid>(folderIdByResourceId)));
        }

        /// <summary>
        /// Applies each value to the cached resource of its id, under the cache lock, and returns
        /// the ids that were found; ids not in the cache are skipped.
        /// </summary>
        private Guid[] Apply<T>(IDictionary<Guid, T> valuesById, Action<ResourceModel, T> apply)
        {
            var appliedIds = new List<Guid>();
            lock (_cacheLock)
            {
                // The delegate runs under the cache lock. The delegates passed in this class only
                // set values on the model.
                foreach (var pair in OrEmpty(valuesById))
                {
                    var resource = FindResource(pair.Key);
                    if (resource == null)
                    {
                        continue;
                    }

                    apply(resource, pair.Value);
                    appliedIds.Add(pair.Key);
                }
            }

            // The ids come from dictionary keys, so none repeats.
            return appliedIds.ToArray();
        }

        /// <summary>
        /// Notices may carry null collections; they count as empty.
        /// </summary>
        private static IEnumerable<T> OrEmpty<T>(IEnumerable<T> items)
        {
            return items ?? Enumerable.Empty<T>();
        }

        private void PublishResourcesUpdated(IEnumerable<Guid> updatedIds)
        {
            // The set drops repeated ids. Nothing is sent when it ends up empty.
            var updated = new HashSet<Guid>(updatedIds);
            if (updated.Count > 0)
            {
                _clientEventBroker.PublishClientMessage(new ResourcesChangedClientMessage(new HashSet<Guid>(), updated, new HashSet<Guid>(), null));
            }
        }

        private void PublishUnitsPerUnitUpdated(IEnumerable<Guid> updatedIds)
        {
            // Sent even when no id was applied.
            _clientEventBroker.PublishClientMessage(new ResourceUnitsPerUnitUpdatedClientMessage(new HashSet<Guid>(updatedIds)));
        }

        /// <summary>
        /// A server error reported in the response is raised as the exception the callers catch.
        /// </summary>
        private static T EnsureSucceeded<T>(T response, string failure) where T : ResponseBase
        {
            // Both a missing response and one whose Success is false throw. The second joins the
            // server's error messages, one per line, after the caller's failure text and a colon.
            if (response == null)
            {
                throw new ExpertEstimationException(failure + ": the server returned no response.");
            }

            if (!response.Success)
            {
                throw new ExpertEstimationException(failure + ": " + string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            return response;
        }

        #endregion Helpers
    }
}
