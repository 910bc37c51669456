using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Client.Providers.CostSchedule
{
    /// <summary>
    /// Client-side copy of one cost schedule of the open project: the items from the schedule query,
    /// with their last calculated results, depth and parent status. Load fills it; afterwards only the
    /// server's messages change it (the derived providers handle them and republish client messages).
    /// </summary>
    public abstract class CostScheduleProvider<TItem, TEntityDto, TResultDto> : ICostScheduleProvider<TItem>, IModelDataProvider
        where TItem : CostScheduleItemDataModel
        where TEntityDto : CostScheduleItemEntityDto
        where TResultDto : CostScheduleItemResultDto
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly ConcurrentDictionary<Guid, TItem> _itemsById = new();
        /// <summary>
        /// The last result of each item, applied again when the item is replaced or the resources
        /// (names and types) become known.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, TResultDto> _resultsById = new();
        /// <summary>
        /// Guards structural changes (add, remove, replace, parent changes) and the depth pass.
        /// </summary>
        private readonly object _itemsLock = new();
        private static readonly PropertyInfo[] WritableProperties = typeof(TItem).GetProperties()
            .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
            .ToArray();
        private int _maximumAncestryDepth;

        protected CostScheduleProvider(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider)
        {
            ClientEventBroker = clientEventBroker;
            _resourceProvider = resourceProvider;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// A snapshot in line number order.
        /// </summary>
        public IEnumerable<TItem> Items => _itemsById.Values.OrderBy(i => i.LineNumber).ToArray();

        public IReadOnlyDictionary<Guid, TItem> ItemsById => _itemsById;

        public int MaximumAncestryDepth => _maximumAncestryDepth;

        /// <summary>
        /// Unknown ids are skipped; each id is returned once.
        /// </summary>
        public IEnumerable<TItem> GetModelsForIds(IEnumerable<Guid> ids)
        {
            return ids.Distinct().Select(GetModelForId).Where(i => i != null).ToArray();
        }

        /// <summary>
        /// Null when the id is not an item of this schedule.
        /// </summary>
        public TItem GetModelForId(Guid id)
        {
            return _itemsById.TryGetValue(id, out var item) ? item : null;
        }

        public abstract void AddLine(int itemsToAdd, int insertAtLineNumber, CostEstimateCalculationMode mode);

        public void Clear()
        {
            lock (_itemsLock)
            {
                _itemsById.Clear();
                _resultsById.Clear();
                _maximumAncestryDepth = 0;
            }
            IsLoaded = false;
            PublishLoadingStatus(ProviderLoadedStatus.NotLoaded);
        }

        /// <summary>
        /// Reads the schedule and then its results. Cancellation is checked before each query; a
        /// cancelled load leaves the provider empty and NotLoaded.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            Clear();
            PublishLoadingStatus(ProviderLoadedStatus.Loading);

            if (cancelToken.IsCancellationRequested)
            {
                PublishLoadingStatus(ProviderLoadedStatus.NotLoaded);
                return;
            }
            var entities = QueryItems();

            if (cancelToken.IsCancellationRequested)
            {
                PublishLoadingStatus(ProviderLoadedStatus.NotLoaded);
                return;
            }
            var results = QueryResults();

            lock (_itemsLock)
            {
                foreach (var entity in entities)
                {
                    _itemsById[entity.Id] = CreateModel(entity);
                }
                ApplyResultsLocked(results, GetResourcesTypeById());
                RefreshHierarchyLocked();
            }

            IsLoaded = true;
            PublishLoadingStatus(ProviderLoadedStatus.Loaded);
        }

        protected abstract IEnumerable<TEntityDto> QueryItems();

        protected abstract IEnumerable<TResultDto> QueryResults();

        protected abstract TItem CreateModel(TEntityDto entityDto);

        protected abstract void UpdateItemResult(TItem item, TResultDto resultDto, IDictionary<Guid, ResourceType> resourceTypeByResourceId);

        protected abstract void PublishLoadingStatus(ProviderLoadedStatus status);

        protected abstract void PublishMaximumAncestryDepthChanged(int maximumAncestryDepth);

        /// <summary>
        /// Adds new items (added or inserted on the server). The server renumbers the items after an
        /// inserted line and sends them in its updated message.
        /// </summary>
        protected List<Guid> AddItems(IEnumerable<TEntityDto> entityDtos)
        {
            var newItems = entityDtos.Where(dto => dto != null).ToArray();
            lock (_itemsLock)
            {
                foreach (var newItem in newItems)
                {
                    _itemsById[newItem.Id] = CreateModel(newItem);
                    SetResourceName(_itemsById[newItem.Id]);
                }
                RefreshHierarchyLocked();
            }
            return newItems.Select(i => i.Id).ToList();
        }

        /// <summary>
        /// Brings the held items to the server's new state of them (unknown ids are added). A held
        /// item stays the same instance, so screens holding it see the new values.
        /// </summary>
        protected ISet<Guid> ReplaceItems(IEnumerable<TEntityDto> entityDtos)
        {
            var ids = new HashSet<Guid>();
            lock (_itemsLock)
            {
                var resourceTypeById = GetResourcesTypeById();
                foreach (var entityDto in entityDtos.Where(dto => dto != null))
                {
                    var model = CreateModel(entityDto);
                    if (_itemsById.TryGetValue(entityDto.Id, out var heldItem))
                    {
                        CopyValues(model, heldItem);
                        model = heldItem;
                    }
                    _itemsById[entityDto.Id] = model;
                    if (_resultsById.TryGetValue(entityDto.Id, out var result))
                    {
                        UpdateItemResult(model, result, resourceTypeById);
                    }
                    SetResourceName(model);
                    ids.Add(entityDto.Id);
                }
                RefreshHierarchyLocked();
            }
            return ids;
        }

        /// <summary>
        /// Drops the items (the server sends the renumbered remaining items in its updated message).
        /// Returns the ids that were held.
        /// </summary>
        protected Guid[] RemoveItems(IEnumerable<Guid> ids)
        {
            var removed = new List<TItem>();
            lock (_itemsLock)
            {
                foreach (var id in ids.Distinct())
                {
                    if (_itemsById.TryRemove(id, out var item))
                    {
                        _resultsById.TryRemove(id, out _);
                        removed.Add(item);
                    }
                }
                RefreshHierarchyLocked();
            }
            return removed.Select(i => i.Id).ToArray();
        }

        /// <summary>
        /// Stores the results and applies them to the items held. Returns the ids of the items
        /// updated.
        /// </summary>
        protected ISet<Guid> ApplyResults(IEnumerable<TResultDto> results)
        {
            lock (_itemsLock)
            {
                return ApplyResultsLocked(results, GetResourcesTypeById());
            }
        }

        /// <summary>
        /// Sets one property on each held item named in the map. Returns the ids of the items
        /// updated.
        /// </summary>
        protected ISet<Guid> UpdateItems<TValue>(IDictionary<Guid, TValue> valuesByItemId, Action<TItem, TValue> update)
        {
            var ids = new HashSet<Guid>();
            if (valuesByItemId == null)
            {
                return ids;
            }
            foreach (var valueByItemId in valuesByItemId)
            {
                if (_itemsById.TryGetValue(valueByItemId.Key, out var item))
                {
                    update(item, valueByItemId.Value);
                    ids.Add(item.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// Moves items under new parents and works out depth and parent status again.
        /// </summary>
        protected ISet<Guid> UpdateParents(IDictionary<Guid, Guid> parentIdByItemId, IDictionary<Guid, Guid> effectiveParentIdByItemId)
        {
            lock (_itemsLock)
            {
                var ids = UpdateItems(parentIdByItemId, (item, parentId) => item.ParentId = parentId);
                ids.UnionWith(UpdateItems(effectiveParentIdByItemId, (item, parentId) => item.EffectiveParentId = parentId));
                RefreshHierarchyLocked();
                return ids;
            }
        }

        protected ISet<Guid> UpdateResources(IDictionary<Guid, Guid?> resourceIdsByItemId)
        {
            return UpdateItems(resourceIdsByItemId, (item, resourceId) =>
            {
                item.ResourceId = resourceId;
                SetResourceName(item);
            });
        }

        /// <summary>
        /// Links (or with link false unlinks) the notes of each item, and reports the items whose
        /// note links changed.
        /// </summary>
        protected ISet<Guid> UpdateNoteLinks(IDictionary<Guid, CostScheduleItemNoteDto> notesByItemId, Guid projectId, bool link)
        {
            var itemIds = UpdateItems(notesByItemId, (item, notes) =>
            {
                foreach (var noteId in notes?.Notes ?? new List<Guid>())
                {
                    if (link)
                    {
                        item.AddItemNoteLink(projectId, noteId);
                    }
                    else
                    {
                        item.RemoveItemNoteLink(projectId, noteId);
                    }
                }
            });
            if (itemIds.Count > 0)
            {
                // The notes pane refreshes when one of its items is among them.
                ClientEventBroker.PublishClientMessage(new ClientInfrastructure.Events.Messages.ItemNotes.ItemNoteLinksChangedClientMessage(itemIds.ToArray()));
            }

            return itemIds;
        }

        /// <summary>
        /// Once the resources are loaded (or reloaded) the items' resource names and the per-type
        /// escalation totals of their results are worked out again.
        /// </summary>
        protected void RefreshResourceDetails()
        {
            lock (_itemsLock)
            {
                ApplyResultsLocked(_resultsById.Values.ToArray(), GetResourcesTypeById());
                foreach (var item in _itemsById.Values)
                {
                    SetResourceName(item);
                }
            }
        }

        /// <summary>
        /// After resources change (renamed, retyped, removed) the names and per-type totals of the
        /// items using them are worked out again. Returns the ids of those items.
        /// </summary>
        protected ISet<Guid> RefreshResourceDetails(ISet<Guid> resourceIds)
        {
            var itemIds = new HashSet<Guid>(_itemsById.Values
                .Where(i => i.ResourceId.HasValue && resourceIds.Contains(i.ResourceId.Value))
                .Select(i => i.Id));
            if (itemIds.Count > 0)
            {
                RefreshResourceDetails();
            }
            return itemIds;
        }

        /// <summary>
        /// Copies every settable value and the note links; the caller applies the item's result,
        /// resource name and depth again afterwards.
        /// </summary>
        private static void CopyValues(TItem from, TItem to)
        {
            foreach (var property in WritableProperties)
            {
                property.SetValue(to, property.GetValue(from));
            }
            foreach (var noteId in to.LinkedItemNoteIds.Except(from.LinkedItemNoteIds).ToArray())
            {
                to.RemoveItemNoteLink(Guid.Empty, noteId);
            }
            foreach (var noteId in from.LinkedItemNoteIds.Except(to.LinkedItemNoteIds).ToArray())
            {
                to.AddItemNoteLink(Guid.Empty, noteId);
            }
        }

        private ISet<Guid> ApplyResultsLocked(IEnumerable<TResultDto> results, IDictionary<Guid, ResourceType> resourceTypeById)
        {
            var ids = new HashSet<Guid>();
            foreach (var result in results.Where(r => r != null))
            {
                _resultsById[result.Id] = result;
                if (_itemsById.TryGetValue(result.Id, out var item))
                {
                    UpdateItemResult(item, result, resourceTypeById);
                    ids.Add(item.Id);
                }
            }
            foreach (var item in _itemsById.Values.Where(i => i.ResourceName == null))
            {
                SetResourceName(item);
            }
            return ids;
        }

        private IDictionary<Guid, ResourceType> GetResourcesTypeById()
        {
            if (!_resourceProvider.IsLoaded)
            {
                return new Dictionary<Guid, ResourceType>();
            }
            return _resourceProvider.GetLocalAndLinkedResourcesById().ToDictionary(k => k.Key, v => v.Value.ResourceType);
        }

        private void SetResourceName(TItem item)
        {
            item.ResourceName = item.ResourceId.HasValue && _resourceProvider.IsLoaded &&
                                _resourceProvider.TryGetResourceModel(item.ResourceId.Value, out var resource)
                ? resource?.Name
                : null;
        }

        /// <summary>
        /// Depth counts the ancestors held (a root item, or one whose parent is not held, is 0); an
        /// item is a parent when another item names it as its parent. Publishes the deepest depth
        /// when it changes.
        /// </summary>
        private void RefreshHierarchyLocked()
        {
            var parentIds = new HashSet<Guid>(_itemsById.Values.Select(i => i.ParentId));
            var maximumDepth = 0;
            foreach (var item in _itemsById.Values)
            {
                item.IsParent = parentIds.Contains(item.Id);

                var depth = 0;
                var visited = new HashSet<Guid> { item.Id };
                var parentId = item.ParentId;
                while (parentId != Guid.Empty && visited.Add(parentId) && _itemsById.TryGetValue(parentId, out var parent))
                {
                    depth++;
                    parentId = parent.ParentId;
                }
                item.AncestryDepth = depth;
                maximumDepth = Math.Max(maximumDepth, depth);
            }

            if (maximumDepth != _maximumAncestryDepth)
            {
                _maximumAncestryDepth = maximumDepth;
                PublishMaximumAncestryDepthChanged(maximumDepth);
            }
        }
    }
}
