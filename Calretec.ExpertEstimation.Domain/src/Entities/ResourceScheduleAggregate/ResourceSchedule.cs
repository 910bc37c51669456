/*
 * Keeps one project's resources by id together with a tree of category folders, and keeps names
 * unique and group-resource estimates free of cycles as items are added. Every AddGroupResource
 * and AddBaseResource overload ends in DoAdd, which rejects a duplicate name, builds the resource,
 * stores it through AddShard and raises ShardChanged. ShardTypesById is what the surrogate
 * serializes, while ItemsById starts empty, is created on first use and is filled only through
 * AddShard. Folders form a flat list linked by ParentId, where a Guid.Empty parent marks a base
 * folder that cannot be deleted and that receives resources whose folder id matches nothing.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    /// <summary>
    /// Protobuf reads and writes this type through ResourceScheduleSurrogate rather than through
    /// its own members, so any state that must persist has to be carried by the surrogate.
    /// </summary>
    [ProtoContract(Surrogate = typeof(ResourceScheduleSurrogate))]
    public class ResourceSchedule : OneToOneAggregateOfAProject, IResourceSchedule
    {
        /// <summary>
        /// Holds every folder at every level; the hierarchy exists only through ParentId, and base
        /// folders are the entries whose ParentId is Guid.Empty.
        /// </summary>
        private readonly List<ResourceFolder> _categoryFolders;
        /// <summary>
        /// Stays null until ItemsById is first read, which then creates a dictionary sized from
        /// ShardTypesById.Count.
        /// </summary>
        private IDictionary<Guid, IUpdatableResource> _itemsById;

        // Used since empty resource schedules have type dictionary of type System.Collections.Generic.Dictionary`2[System.Guid,System.Object] for ShardTypesById
        public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

        /// <summary>
        /// Starts with no folders and no resources; ItemsById is still created lazily on first
        /// access.
        /// </summary>
        public ResourceSchedule()
        {
            _categoryFolders = [];
        }

        /// <summary>
        /// With generateCategoryBases set, one base folder is created per ResourceType name
        /// (including one named Group), each with a new id, an empty parent and null margins;
        /// otherwise the schedule has no folders and GetBaseFolderId will find nothing.
        /// </summary>
        public ResourceSchedule(Guid projectId, bool generateCategoryBases = false) : base(projectId)
        {
            _categoryFolders = [];
            if (!generateCategoryBases)
                return;

            _categoryFolders.AddRange(Enum.GetNames(typeof(ResourceType))
                .Select(resourceType => new ResourceFolder(Guid.NewGuid(), resourceType, Guid.Empty, null, null, null, null)));
        }

        /// <summary>
        /// Chains to the constructor without base folders, so the folders passed in are the only
        /// ones present afterwards.
        /// </summary>
        public ResourceSchedule(Guid projectId, IEnumerable<Resource> resources, IEnumerable<ResourceFolder> categoryFolders)
            : this(projectId)
        {
            // Resources go straight to AddShard, not DoAdd, so no name check is made and no
            // ShardChanged fact is raised; with the default dictionary a repeated id throws from
            // Dictionary.Add.
            if (resources != null)
                foreach (Resource resource in resources)
                    ((IShardOwner)this).AddShard(resource);

            if (categoryFolders != null)
                _categoryFolders.AddRange(categoryFolders);
        }

        public void ExecuteAfterLoad()
        {
        }

        /// <summary>
        /// Chains without base folders; the folders supplied here must already include the base
        /// folders that GetBaseFolderId and AssignToCategoryFolder rely on.
        /// </summary>
        public ResourceSchedule(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById,
            IEnumerable<ResourceFolder> categoryFolders)
            : this(projectId)
        {
            // Note that only the shardTypesById matters for this class - ItemsById is a dictionary that is only populated when shards are added to the schedule
            if (shardTypesById != null)
                ShardTypesById = shardTypesById;

            // Null leaves the folder list empty.
            if (categoryFolders != null)
                _categoryFolders.AddRange(categoryFolders);
        }

        /// <summary>
        /// The Resource Categories
        /// </summary>
        public virtual IEnumerable<IUpdatableResourceFolder> CategoryFolders => _categoryFolders;

        /// <summary>
        /// Copies the current entries into a new ConcurrentDictionary whose concurrency level is
        /// the processor count and whose capacity is the item count; later changes to ItemsById do
        /// not appear in the returned copy.
        /// </summary>
        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            // TryAdd cannot fail in this loop because the source keys are already unique.
            ConcurrentDictionary<Guid, IShard>
                concurrentDictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);

            foreach (KeyValuePair<Guid, IUpdatableResource> kvp in ItemsById)
                concurrentDictionary.TryAdd(kvp.Key, kvp.Value);

            return concurrentDictionary;
        }

        /// <summary>
        /// Accepts only Resource instances and throws InvalidShardTypeException with the actual
        /// type name for anything else; it performs no name check and raises no fact, leaving both
        /// to DoAdd.
        /// </summary>
        void IShardOwner.AddShard(IShard shard)
        {
            if (shard is not Resource resource)
                throw new InvalidShardTypeException(shard.GetType().Name, "Resource");
            ItemsById.Add(shard.Id, resource);
        }

        /// <summary>
        /// Gets the base category folder that all resources of the specified resource type will be added to
        /// </summary>
        public Guid GetBaseFolderId(ResourceType resource) =>
            _categoryFolders.First(i => i.ParentId == Guid.Empty && i.Name == resource.ToDescription()).Id;

        /// <summary>
        /// Add a group resource, skip the circular reference checks
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IUpdatableGroupResource AddGroupResource(Guid folderId, string name, string description, string unit,
            decimal? baseQuantity, CostEstimateCalculationMode estimateMode,
            ResourceState state, DurationPeriodLength durationType, decimal? duration,
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
        {
            // Uses folderId exactly as given, with no folder validation and no circular-reference
            // check; a null baseQuantity becomes 1.0.
            return DoAdd(name, () => new GroupResource(name: name, resourceType: ResourceType.Group, folderId: folderId,
                description: description, unit: unit, baseQuantity: baseQuantity ?? 1.0m,
                estimateMode: estimateMode, durationType, duration, projectSource, userColumnValues: userColumnValues, state: state));
        }

        public IUpdatableGroupResource AddGroupResource(Guid folderId, string name, CostEstimateCalculationMode estimateMode,
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
        {
            // Shortest overload: nothing but name uniqueness is checked before the resource is
            // stored.
            return DoAdd(name,
                () => new GroupResource(name, ResourceType.Group, folderId,
                    estimateMode, projectSource, userColumnValues));
        }

        public IUpdatableGroupResource AddGroupResource(Guid folderId, string name, string code, string description, string unit,
            ResourceState state, decimal? baseQuantity,
            IUpdatableCostEstimate costEstimate, string automaticFormula, DurationPeriodLength durationType,
            decimal? duration, // null indicates unspecified / inherit values
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
        {
            // The resource is built before the check so that the Id it generates can be tested for
            // cycles; DoAdd's factory then simply returns this instance.
            GroupResource resource = new(name: name, code: code, resourceType: ResourceType.Group, folderId: folderId,
                description: description, unit: unit, state: state, baseQuantity: baseQuantity ?? 1.0m,
                costEstimate: costEstimate, automaticFormula: automaticFormula, durationType, duration,
                projectSource, userColumnValues: userColumnValues);

            // Runs before DoAdd, so an estimate containing a cycle fails with
            // ExpertEstimationException even when the name is also a duplicate.
            CheckGroupResourceForCircularReferences(groupResourceId: resource.Id, groupResourceName: resource.Name, costEstimate);

            return DoAdd(name, () => resource);
        }

        public IUpdatableGroupResource AddGroupResource(Guid id, Guid folderId, string name, string code,
            string description, string unit,
            ResourceState state, decimal? baseQuantity,
            IUpdatableCostEstimate costEstimate, string automaticFormula, DurationPeriodLength durationType,
            decimal? duration, // null indicates unspecified / inherit values
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
        {
            // A default folderId is screened by the guard first; a non-default id that matches no
            // folder is then replaced with the Group base folder.
            Guard.AgainstDefaultValue(() => folderId);
            CheckGroupResourceForCircularReferences(groupResourceId: id, groupResourceName: name, costEstimate);
            // When no base folder matches Group's description, First inside GetBaseFolderId throws
            // InvalidOperationException.
            folderId = AssignToCategoryFolder(ResourceType.Group, folderId);
            return DoAdd(name, () => new GroupResource(id: id, name: name, code: code,
                resourceType: ResourceType.Group, folderId: folderId,
                description: description, unit: unit, state: state, baseQuantity: baseQuantity ?? 1.0m,
                costEstimate: costEstimate, automaticFormula: automaticFormula, durationType, duration,
                projectSource, userColumnValues: userColumnValues));
        }

        /// <summary>
        /// Stores folderId unchecked, like the other overloads without an id.
        /// </summary>
        public IUpdatableBaseResource AddBaseResource(string name, ResourceType resourceType, Guid folderId,
            string currencyCode, ProjectSource projectSource, Dictionary<Guid, string> userColumnValues)
        {
            return DoAdd(name,
                () => new BaseResource(
                    name, resourceType, folderId, currencyCode, projectSource, userColumnValues));
        }

        /// <summary>
        /// Add a new base resource with default column values
        /// </summary>
        /// <param name="name"></param>
        /// <param name="resourceType"></param>
        /// <param name="folderId"></param>
        /// <param name="description"></param>
        /// <param name="unit"></param>
        /// <param name="baseRate"></param>
        /// <param name="projectSource"></param>
        /// <param name="userColumnValues"></param>
        /// <param name="unitsPerDay"></param>
        /// <param name="state"></param>
        /// <param name="supplier"></param>
        /// <param name="rateAdjustment"></param>
        /// <param name="taxImpost"></param>
        /// <param name="appliedFactor"></param>
        /// <param name="isQuotedRate"></param>
        /// <returns></returns>
        public IUpdatableBaseResource AddBaseResource(string name, ResourceType resourceType, Guid folderId,
            string description,
            string unit,
            decimal baseRate, string currencyCode, ProjectSource projectSource, Dictionary<Guid, string> userColumnValues,
            decimal unitsPerDay = 1.0m,
            ResourceState state = ResourceState.Unplugged,
            string supplier = null,
            decimal rateAdjustment = 0.0m,
            decimal taxImpost = 0.0m,
            decimal appliedFactor = 1.0m,
            bool isQuotedRate = false)
        {
            // With the defaults, state is Unplugged, so a resource added this way makes
            // DoesProjectHaveAnyUnfinishedResources return true until its state changes.
            return DoAdd(name,
                () => new BaseResource(name, resourceType, folderId, description,
                    unit, baseRate,
                    currencyCode,
                    projectSource, userColumnValues,
                    unitsPerDay, state, supplier, rateAdjustment, taxImpost, appliedFactor,
                    isQuotedRate));
        }

        /// <summary>
        /// Add a new base resource with default column values
        /// </summary>
        /// <param name="name"></param>
        /// <param name="resourceType"></param>
        /// <param name="folderId"></param>
        /// <param name="description"></param>
        /// <param name="code"></param>
        /// <param name="unit"></param>
        /// <param name="state"></param>
        /// <param name="baseRate"></param>
        /// <param name="sellRate"></param>
        /// <param name="rateAdjustment"></param>
        /// <param name="taxImpost"></param>
        /// <param name="appliedFactor"></param>
        /// <param name="supplier"></param>
        /// <param name="unitsPerUnit"></param>
        /// <param name="automaticFormula"></param>
        /// <param name="baseRateExcelCellIdentifier"></param>
        /// <param name="sellRateExcelCellIdentifier"></param>
        /// <param name="projectSource"></param>
        /// <param name="userColumnValues"></param>
        /// <param name="carbonProfileAllocations"></param>
        /// <param name="unitsPerDay"></param>
        /// <param name="quotationComparisonId"></param>
        /// <param name="isQuotedRate"></param>
        /// <param name="currencyCode"></param>
        /// <returns></returns>
        public IUpdatableBaseResource AddBaseResource(string name, ResourceType resourceType, Guid folderId,
            string description, string code, string unit, ResourceState state, decimal baseRate,
            decimal? sellRate,
            decimal rateAdjustment, decimal taxImpost, decimal appliedFactor, string supplier,
            IEnumerable<IResourceUnitPerUnit> unitsPerUnit, string? automaticFormula,
            ExcelCellIdentifier baseRateExcelCellIdentifier, ExcelCellIdentifier sellRateExcelCellIdentifier,
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues,
            ICarbonProfileAllocation[] carbonProfileAllocations,
            decimal unitsPerDay = 1,
            Guid? quotationComparisonId = null,
            bool isQuotedRate = false,
            string currencyCode = "AUD",
            Guid? templateId = null)
        {
            // This is the only base overload that passes quotationComparisonId and isQuotedRate
            // through; currency defaults to "AUD".
            return DoAdd(name,
                () => new BaseResource(name, resourceType, folderId,
                    description,
                    code, unit, state, baseRate, sellRate, rateAdjustment, taxImpost, appliedFactor, supplier,
                    unitsPerDay, quotationComparisonId, isQuotedRate, currencyCode: currencyCode,
                    resourceTemplateId: templateId, unitsPerUnit,
                    automaticFormula, baseRateExcelCellIdentifier, sellRateExcelCellIdentifier, projectSource, userColumnValues, carbonProfileAllocations));
        }

        public IUpdatableBaseResource AddBaseResource(Guid id, string name, ResourceType resourceType, Guid folderId, string description,
            string code, string unit, ResourceState state, decimal baseRate, decimal? sellRate, decimal rateAdjustment, decimal taxImpost,
            decimal appliedFactor, string supplier, IEnumerable<ResourceUnitPerUnit> unitsPerUnit, string? automaticFormula,
            ExcelCellIdentifier baseRateExcelCellIdentifier, ExcelCellIdentifier sellRateExcelCellIdentifier,
            ProjectSource projectSource, Dictionary<Guid, string> userColumnValues, ICarbonProfileAllocation[] carbonProfileAllocations, decimal unitsPerDay = 1,
            string currencyCode = "AUD",
            Guid? templateId = null)
        {
            // The id-taking overload validates the folder like its group counterpart and always
            // stores a null quote comparison and isQuotedRate false.
            Guard.AgainstDefaultValue(() => folderId);
            // For example, a folderId absent from the folder list with resourceType Group becomes
            // the id of the base folder named after Group's description.
            folderId = AssignToCategoryFolder(resourceType, folderId);
            return DoAdd(name,
                () => new BaseResource(id, name, resourceType, folderId, description, code, unit, state, baseRate, sellRate, rateAdjustment,
                    taxImpost, appliedFactor, supplier, unitsPerDay, quoteComparisonId: null, isQuotedRate: false, currencyCode: currencyCode, resourceTemplateId: templateId, unitsPerUnit: unitsPerUnit,
                    automaticFormula: automaticFormula, baseRateExcelCellIdentifier: baseRateExcelCellIdentifier,
                    sellRateExcelCellIdentifier: sellRateExcelCellIdentifier, projectSource: projectSource, userColumnValues: userColumnValues, carbonProfileAllocations: carbonProfileAllocations));
        }

        /// <summary>
        /// Wraps IsGroupResourceValidInCostEstimate and turns a false result into an
        /// ExpertEstimationException that names the group resource.
        /// </summary>
        public void CheckGroupResourceForCircularReferences(Guid groupResourceId, string groupResourceName,
            IUpdatableCostEstimate groupResourceCostEstimate)
        {
            if (!IsGroupResourceValidInCostEstimate(groupResourceId, groupResourceCostEstimate))
                throw new ExpertEstimationException(
                    $"Group Resource {groupResourceName} contains a circular resource reference.");
        }


        /// <summary>
        /// Checks the estimate passed in rather than the one stored on the resource, so it can
        /// validate a proposed edit. Example: group A has a line for group B, and B's new estimate
        /// has a line for A; B's ancestors are {A}, so that line fails and the result is false.
        /// Lines without a ResourceId are ignored.
        /// </summary>
        public bool IsGroupResourceValidInCostEstimate(Guid groupResourceId, IUpdatableCostEstimate groupResourceCostEstimate)
        {
            // Circular reference checks for parents and itself
            IGroupResource[] allGroupResources = GetResourcesOfType<IGroupResource>().ToArray();
            // Filled with every group resource that directly or transitively uses groupResourceId.
            List<IGroupResource> parentResources = [];
            // populate list of parent resources
            GetParentResources(allGroupResources, groupResourceId, parentResources);

            // A set turns each per-line ancestor test into a hash lookup.
            HashSet<Guid> parentResourceIds = parentResources.Select(r => r.Id).ToHashSet();
            // check resource ids of each line in new cost estimate against parent resource ids
            bool containsNoCircularReferences = !groupResourceCostEstimate.Lines.Any(line =>
                line.ResourceId.HasValue && (line.ResourceId == groupResourceId || parentResourceIds.Contains(line.ResourceId.Value)));

            return containsNoCircularReferences;
        }

        /// <summary>
        /// Returns the names of all direct and indirect parents of the resource; names are unique
        /// under DoAdd and RenameResource, so the set normally has one entry per parent.
        /// </summary>
        public ISet<string> GetParentResources(Guid resourceId)
        {
            // The array is built once and shared across the whole recursion so that ItemsById is
            // not filtered again at each level.
            IGroupResource[] allGroupResources = GetResourcesOfType<IGroupResource>().ToArray();
            List<IGroupResource> parentResources = [];
            // An id that no group references yields an empty set.
            GetParentResources(allGroupResources, resourceId, parentResources);

            return parentResources.Select(r => r.Name).ToHashSet();
        }

        /// <summary>
        /// List all parent group resources for the given group resourceId
        /// </summary>
        /// <param name="groupResources"></param>
        /// <param name="resourceId"></param>
        /// <param name="parents"></param>
        private void GetParentResources(IGroupResource[] groupResources, Guid resourceId, ICollection<IGroupResource> parents)
        {
            // Direct parents are the group resources whose stored estimate has a line pointing at
            // resourceId. The method then recurses into every direct parent, including ones
            // already collected, so it depends on stored estimates being acyclic, which the
            // circular checks are there to keep.
            List<IGroupResource> groupResourceParents = groupResources.Where(gr =>
                gr.CostEstimate.Lines.Any(l => l.ResourceId != null && l.ResourceId == resourceId)).ToList();

            // Skip any parents already in the collection. No need to duplicate.
            parents.AddRange(groupResourceParents.Where(r => parents.All(x => x.Id != r.Id)));

            // Check the parents for their parents
            foreach (IGroupResource groupResource in groupResourceParents)
                GetParentResources(groupResources, groupResource.Id, parents);
        }

        /// <summary>
        /// Keeps folderId when it matches any folder, base or subfolder; only an unknown id is
        /// replaced by the base folder for resourceType.
        /// </summary>
        private Guid AssignToCategoryFolder(ResourceType resourceType, Guid folderId)
        {
            if (_categoryFolders.FirstOrDefault(f => f.Id == folderId) == null)
                folderId = GetBaseFolderId(resourceType);
            return folderId;
        }

        /// <summary>
        /// Names are compared with string ==, which is ordinal and case-sensitive, so names
        /// differing only in case can coexist. The factory runs only after the name check, so no
        /// resource is built for a duplicate name, except where a caller builds it beforehand.
        /// </summary>
        private T DoAdd<T>(string name, Func<T> factory) where T : Resource
        {
            // Not using ContainsKey(name) as a easy way of comparing resource names. We don't care what the key is.
            if (ItemsById.Values.Any(r => r.Name == name))
                throw new ResourceNameAlreadyExistsInProjectException(name);

            T resource = factory.Invoke();
            ((IShardOwner)this).AddShard(resource);

            // Raised only after AddShard has succeeded, so a rejected shard leaves no ShardChanged
            // fact behind.
            DomainFacts.Raise(new ShardChanged(resource));

            return resource;
        }

        /// <summary>
        /// Removes a resource from the project
        /// </summary>
        /// <param name="names">the names of the resources to remove</param>
        /// <returns>the removed resources</returns>
        public IResource[] RemoveByNames(string[] names)
        {
            // Names must match exactly and names not found are ignored; ToArray materializes the
            // matches so ItemsById is not changed while its values are being enumerated.
            IUpdatableResource[] resources = ItemsById.Values.Where(r => names.Contains(r.Name)).ToArray();
            foreach (IUpdatableResource resource in resources)
            {
                ItemsById.Remove(resource.Id);
                // One ShardChanged per removed resource, then a single ResourcesRemoved for the
                // whole batch.
                DomainFacts.Raise(new ShardChanged(resource));
            }

            // Despite its name, this variable holds the schedule's Id, which becomes the first
            // argument of ResourcesRemoved.
            Guid updatableItemsCount = Id;

            // When no name matched, no ResourcesRemoved fact is raised and an empty array is
            // returned.
            if (resources.Any())
            {
                IResource[] updatableItemsArray = resources.ToArray();
                DomainFacts.Raise(new ResourcesRemoved(updatableItemsCount, updatableItemsArray));
            }

            return resources.Cast<IResource>().ToArray();
        }

        /// <summary>
        /// Checks if all resources have a sell rate
        /// </summary>
        /// <returns>True if all resources have a sell rate, otherwise false</returns>
        public bool DoAllResourcesHaveSellRates()
            => GetResourcesOfType<BaseResource>().All(r => r.SellRate != null);

        /// <summary>
        /// Checks if project has any unfinished resources
        /// </summary>
        /// <returns>True if project contains any unfinished resource, otherwise false</returns>
        public bool DoesProjectHaveAnyUnfinishedResources() =>
            ItemsById.Values.Any(r => r.State == ResourceState.Unplugged);

        /// <summary>
        /// Renames a resource in the project
        /// </summary>
        /// <param name="projectId">the project Identity</param>
        /// <param name="resource"></param>
        /// <param name="name">the new name</param>
        /// <returns>true if name was set, false if the new name is identical to the original</returns>
        public bool RenameResource(Guid projectId, IResource resource, string name)
        {
            // An unchanged name returns false before the uniqueness check, which would otherwise
            // reject the resource's own name.
            if (resource.Name == name)
                return false;
            // An calvetro match against any other resource throws, so renaming to a name already in
            // use never succeeds.
            if (ItemsById.Values.Any(r => r.Name == name))
                throw new ResourceNameAlreadyExistsInProjectException(name);
            // The cast accepts only Resource instances and throws InvalidCastException for any
            // other IResource; the result of SetName is returned unchanged.
            Resource r = (Resource)resource;
            return r.SetName(projectId, name);
        }

        /// <summary>
        /// Adds a new resource folder
        /// </summary>
        /// <param name="projectId">the project ID</param>
        /// <param name="parentId">the unique identity of the parent folder</param>
        /// <param name="newFolderName">A new name for the folder - defaults to 'New Folder'</param>
        /// <param name="lockScope">GUID to be added to the domain fact that will be visible on OnResourcesChanged events</param>
        /// <returns></returns>
        /// <exception cref="ExpertEstimationException"></exception>
        public IUpdatableResourceFolder AddNewCategoryFolder(Guid projectId, Guid parentId, string? newFolderName = null,
            Guid? lockScope = null)
        {
            // The parent must be an existing folder, so this method cannot create a base folder,
            // because no folder has Guid.Empty as its Id.
            if (_categoryFolders.None(i => i.Id == parentId))
                throw new ExpertEstimationException($"Parent with Id [{parentId}] doesn't exist.");

            // Only siblings under the same parent count, so the same name may appear under
            // different parents.
            string[] existingNames = _categoryFolders
                .Where(i => i.ParentId == parentId)
                .Select(i => i.Name)
                .ToArray();


            // A missing name becomes "New Folder"; either name is then passed through
            // ToUniqueString together with the sibling names.
            ResourceFolder resourceFolder = new((newFolderName ?? "New Folder").ToUniqueString(existingNames), parentId);
            _categoryFolders.Add(resourceFolder);

            // lockScope is passed through on the fact, and null is allowed.
            DomainFacts.Raise(
                new ResourceCategoryFoldersCreated(projectId, [resourceFolder], lockScope));
            return resourceFolder;
        }

        public IUpdatableResourceFolder AddNewNamedCategoryFolder(Guid projectId, Guid id, Guid parentId, string name, decimal? directMargin = null,
            decimal? overheadMargin = null, decimal? directEscalationMargin = null, decimal? overheadEscalationMargin = null)
        {
            // With a Guid.Empty parent, AddCategoryFolder updates an existing base folder rather
            // than adding one, and the Created fact is still raised for that folder.
            IUpdatableResourceFolder resourceFolder = AddCategoryFolder(id, parentId, name,
                directMargin, overheadMargin, directEscalationMargin, overheadEscalationMargin);

            DomainFacts.Raise(new ResourceCategoryFoldersCreated(projectId, [resourceFolder]));
            return resourceFolder;
        }

        /// <summary>
        /// Finds the base folder by exact name and overwrites its Id and all four margins, writing
        /// nulls as given; First throws InvalidOperationException when no base folder has that
        /// name.
        /// </summary>
        private IUpdatableResourceFolder UpdateBaseCategoryFolder(Guid id, string name, decimal? directMargin,
            decimal? overheadMargin, decimal? directEscalationMargin,
            decimal? overheadEscalationMargin)
        {
            ResourceFolder folder = _categoryFolders.First(f => f.Name == name && f.ParentId == Guid.Empty);
            folder.Id = id;
            folder.SetDirectMarginPercentage(directMargin);
            folder.SetOverheadMarginPercentage(overheadMargin);
            folder.SetDirectEscalationMarginPercentage(directEscalationMargin);
            folder.SetOverheadEscalationMarginPercentage(overheadEscalationMargin);

            return folder;
        }

        /// <summary>
        /// Unlike AddNewCategoryFolder, this raises no fact and rejects a clashing sibling name
        /// instead of changing it; callers that need a fact raise it themselves.
        /// </summary>
        public IUpdatableResourceFolder AddCategoryFolder(Guid id, Guid parentId, string name, decimal? directMargin = null,
            decimal? overheadMargin = null,
            decimal? directEscalationMargin = null, decimal? overheadEscalationMargin = null)
        {
            // Guid.Empty is reserved to mean "no parent", so no folder may use it as an Id.
            if (id == Guid.Empty)
                throw new ExpertEstimationException($"Category folder cannot have Id [{id}].");

            if (parentId != Guid.Empty && _categoryFolders.None(i => i.Id == parentId))
                throw new ExpertEstimationException($"Parent with Id [{parentId}] doesn't exist.");

            // An empty parent never creates a new root; it reassigns the id and margins of the
            // base folder with the same name.
            if (parentId == Guid.Empty)
                return UpdateBaseCategoryFolder(id, name, directMargin, overheadMargin, directEscalationMargin,
                    overheadEscalationMargin);

            string[] existingNames =
            [
                .. _categoryFolders.Where(i => i.ParentId == parentId)
                    .Select(i => i.Name)
                    .ToArray(),
            ];

            // Exact, case-sensitive comparison against siblings only.
            if (existingNames.Contains(name))
                throw new ExpertEstimationException($"Name {name} is not unique for category level");


            ResourceFolder resourceFolder = new(id, name, parentId, directMargin, overheadMargin,
                directEscalationMargin, overheadEscalationMargin);
            _categoryFolders.Add(resourceFolder);
            return resourceFolder;
        }

        /// <summary>
        /// Remove resource folders by ids
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        /// <exception cref="ExpertEstimationException"></exception>
        public IResourceFolder[] RemoveResourceFolders(Guid[] ids)
        {
            // Ids are processed in order and each removal is permanent at once. Example: [child,
            // parent] succeeds because the child is already gone when the parent is checked, while
            // [parent, child] throws on the parent. If an exception is thrown partway, folders
            // removed earlier stay removed and no fact is raised; an id repeated in the list
            // throws the second time as not found.
            List<IResourceFolder> removedFolders = new();
            foreach (Guid folderId in ids)
            {
                ResourceFolder? folder = _categoryFolders.FirstOrDefault(c => c.Id == folderId);
                if (folder == null)
                    throw new ExpertEstimationException(
                        $"Could not delete Category folder with Id [{folderId}] as it doesn't exist.");

                if (_categoryFolders.Any(c => c.ParentId == folderId))
                    throw new ExpertEstimationException(
                        $"Cannot delete Category folder {folder.Name} as it still has subfolders.");

                if (folder.ParentId == Guid.Empty)
                    throw new ExpertEstimationException(
                        $"Cannot delete Base Type Category Folder [{folder.Name}].");

                _categoryFolders.Remove(folder);
                removedFolders.Add(folder);
            }

            // An empty ids array raises no fact and returns an empty array.
            if (removedFolders.Any())
                DomainFacts.Raise(new ResourceFoldersRemoved(Id, removedFolders.ToArray()));

            return removedFolders.Cast<IResourceFolder>().ToArray();
        }

        /// <summary>
        /// Walks up through ParentId collecting names and then reverses them, so the path runs from
        /// the base folder down. Example: base "Labour" &gt; "Crew" &gt; "Night" gives ["Labour",
        /// "Crew", "Night"] for Night's id; an unknown id gives an empty array, and a missing
        /// ancestor makes Single throw.
        /// </summary>
        public string[] GetFolders(Guid folderId)
        {
            IUpdatableResourceFolder? folder = CategoryFolders.SingleOrDefault(f => f.Id == folderId);
            if (folder == null)
                return Array.Empty<string>();
            List<string> list = [folder.Name];
            while (folder.ParentId != Guid.Empty)
            {
                folder = CategoryFolders.Single(f => f.Id == folder.ParentId);
                list.Add(folder.Name);
            }

            list.Reverse();
            return list.ToArray();
        }

        /// <summary>
        /// For the example above the result is "Labour\Crew\Night"; an unknown id gives an empty
        /// string.
        /// </summary>
        public string GetFolderPath(Guid folderId, string delimiter = @"\")
        {
            return string.Join(delimiter, GetFolders(folderId));
        }

        /// <summary>
        /// Don't serialize domain entities
        /// </summary>
        [ProtoIgnore]
        public virtual IDictionary<Guid, IUpdatableResource> ItemsById
            => _itemsById ??= new Dictionary<Guid, IUpdatableResource>(ShardTypesById.Count);

        /// <summary>
        /// Built from ItemsById.Values, so it reflects only resources added through AddShard.
        /// </summary>
        public virtual Dictionary<Guid, string> GetResourceNamesById() => ItemsById.Values.ToDictionaryWithCapacity(
            x => x.Id, x => x.Name);

        /// <summary>
        /// Keys are resource names, which relies on names being unique; the constructor that takes
        /// resources does not check this.
        /// </summary>
        public Dictionary<string, Guid> GetResourceIdsByName() => ItemsById.Values.ToDictionaryWithCapacity(
            x => x.Name,
            x => x.Id);

        /// <summary>
        /// Returns all of the resources of the specified type in the cost estimate
        /// </summary>
        /// <typeparam name="TResource"></typeparam>
        /// <returns>all of the resources of the specified type in the cost estimate</returns>
        public IEnumerable<TResource> GetResourcesOfType<TResource>() where TResource : class, IResource =>
            ItemsById.Values.OfType<TResource>();

        /// <summary>
        /// Keyed by each resource's Id, filtered to TResource.
        /// </summary>
        public Dictionary<Guid, TResource> GetResourcesOfTypeById<TResource>()
            where TResource : class, IResource =>
            GetResourcesOfType<TResource>().ToDictionaryWithCapacity(resource => resource.Id);

        /// <summary>
        /// Separates a wrong type (InvalidCastException) from a missing id
        /// (ResourceNotFoundException), so a caller can tell the two apart.
        /// </summary>
        public TResource GetResourceOfType<TResource>(Guid resourceId) where TResource : class, IResource
        {
            if (ItemsById.TryGetValue(resourceId, out IUpdatableResource? resource) && resource is TResource typedResource)
                return typedResource;

            if (ItemsById.ContainsKey(resourceId))
                throw new InvalidCastException($"Resource with Id {resourceId} is not of type {typeof(TResource).Name}.");
            throw new ResourceNotFoundException(resourceId);
        }

        /// <summary>
        /// OfType drops any resource found by id whose type is not TResource, without an error.
        /// </summary>
        public IEnumerable<TResource> TryGetManyResourcesOfType<TResource>(ICollection<Guid> resourceIds)
            where TResource : class, IResource =>
            ItemsById.TryGetMany(resourceIds).OfType<TResource>();

        public Dictionary<Guid, TResource> TryGetManyResourcesOfTypeById<TResource>(ICollection<Guid> resourceIds)
            where TResource : class, IResource =>
            TryGetManyResourcesOfType<TResource>(resourceIds).ToDictionaryWithCapacity(resource => resource.Id);

        /// <summary>
        /// For each base resource, keeps only the allocations whose CarbonProfileId is in
        /// carbonProfileIds, and leaves out resources with no match. Example: a resource allocated
        /// to P1 and P2, queried with [P2], gives an entry holding only the P2 allocation.
        /// </summary>
        public Dictionary<Guid, ICarbonProfileAllocation[]> GetCarbonProfileAllocationsForCarbonProfiles(Guid projectId,
            Guid[] carbonProfileIds)
        {
            IUpdatableBaseResource[] baseResources = GetResourcesOfType<IUpdatableBaseResource>().ToArray();
            Dictionary<Guid, ICarbonProfileAllocation[]> result = [];
            // One list is reused across resources; ToArray copies it before Clear runs, so earlier
            // entries are not affected.
            List<ICarbonProfileAllocation> allocated = [];
            foreach (IUpdatableBaseResource resource in baseResources)
            {
                if (resource.CarbonProfileAllocations.Length == 0)
                    continue;

                allocated.Clear();
                foreach (ICarbonProfileAllocation allocation in resource.CarbonProfileAllocations)
                    if (carbonProfileIds.Contains(allocation.CarbonProfileId))
                        allocated.Add(allocation);

                if (allocated.Count == 0)
                    continue;

                result.Add(resource.Id, allocated.ToArray());
            }

            return result;
        }
    }
}
