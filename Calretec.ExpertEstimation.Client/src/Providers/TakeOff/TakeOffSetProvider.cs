/*
 * Keeps a client-side cache of take-off sets and, per set, their attribute view models, fills it
 * from the query service and keeps it in step with server messages. Load calls Clear, fetches
 * every set with its attributes in one request, and builds both the set list and the attribute
 * dictionary under one lock. After that, the IHandle methods apply each added, reinserted, pasted,
 * removed or changed set or attribute to the cached collections. Most of them then republish the
 * change as a client message for other listeners. The lookup methods read the cache, while
 * clipboard, define and line queries go back to the take-off services.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.TakeOff;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Providers.TakeOff
{
    public class TakeOffSetProvider : ITakeOffSetProvider,
        IHandle<TakeOffSetAddedMessage>,
        IHandle<TakeOffSetReInsertedMessage>,
        IHandle<TakeOffSetPastedMessage>,
        IHandle<TakeOffSetsRemovedMessage>,
        IHandle<TakeOffSetsUpdatedMessage>,
        IHandle<TakeOffSetNameChangedMessage>,
        IHandle<TakeOffSetReferenceNameChangedMessage>,
        IHandle<TakeOffSetDescriptionChangedMessage>,
        IHandle<TakeOffAttributeSortOrderChangedMessage>,
        IHandle<TakeOffAttributesAddedMessage>,
        IHandle<TakeOffAttributesRemovedMessage>,
        IHandle<TakeOffAttributeDescriptionChangedMessage>,
        IHandle<TakeOffAttributeNameChangedMessage>,
        IHandle<TakeOffDefinesAddedMessage>,
        IHandle<TakeOffDefinesUpdatedMessage>,
        IHandle<TakeOffChangedMessage>
    {
        private readonly ITakeOffSetQueryService _takeOffSetQueryService;
        private readonly ITakeOffSetCommandService _takeOffSetCommandService;
        private readonly ITakeOffQueryService _takeOffQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Flat list of all cached take-off sets; GetTakeOffSets hands out this same instance, so
        /// callers see later adds and removals.
        /// </summary>
        private readonly BindableCollectionEx<TakeOffSetItemViewModel> _takeOffSets;
        /// <summary>
        /// Attribute view models keyed by take-off set id; Load and the set-added, reinserted and
        /// pasted handlers create one entry per set.
        /// </summary>
        private readonly Dictionary<Guid, BindableCollectionEx<TakeOffAttributeViewModel>> _takeOffAttributes;
        private bool _isLoaded;
        /// <summary>
        /// Guards _takeOffSets and _takeOffAttributes in Clear, Load and the handlers that add or
        /// remove sets or attributes, so a set and its attribute entry change together.
        /// </summary>
        private readonly object _takeOffSetLockObject = new object();

        public TakeOffSetProvider(ITakeOffSetQueryService takeOffSetQueryService, ITakeOffQueryService takeOffQueryService,
            IClientEventBroker clientEventBroker, ITakeOffSetCommandService takeOffSetCommandService)
        {
            _takeOffSetQueryService = takeOffSetQueryService;
            _takeOffQueryService = takeOffQueryService;
            _clientEventBroker = clientEventBroker;
            _takeOffSetCommandService = takeOffSetCommandService;
            _takeOffSets = new BindableCollectionEx<TakeOffSetItemViewModel>(true);
            _takeOffAttributes = new Dictionary<Guid, BindableCollectionEx<TakeOffAttributeViewModel>>();
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            // Every assignment publishes a status message: true gives Loaded and false gives
            // Initial. Assigning the same value again still publishes.
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(_isLoaded
                    ? new TakeOffSetProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loaded)
                    : new TakeOffSetProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Initial));
            }
        }

        public void Clear()
        {
            lock (_takeOffSetLockObject)
            {
                _takeOffSets.Clear();
                // Empties each attribute collection before dropping the dictionary entries, so
                // anyone holding a collection from GetTakeOffAttributes sees it emptied too.
                _takeOffAttributes.ForEach(i => i.Value.Clear());
                _takeOffAttributes.Clear();
            }
            // Set after the lock is released, so the Initial status message is not published while
            // the lock is held.
            IsLoaded = false;
        }

        /// <summary>
        /// Status messages go out in this order: Initial (from Clear), then Loading, then Loaded.
        /// If cancellation is already requested before the query, the order is Initial, Loading,
        /// Initial. The token is checked only once, before the service call.
        /// </summary>
        public void Load(System.Threading.CancellationToken cancelToken)
        {
            Clear();

            _clientEventBroker.PublishClientMessage(new TakeOffSetProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            // Blocking call; it runs outside the lock, so handlers that take the lock are not held
            // up while the server answers.
            var dtos = _takeOffSetQueryService.GetTakeOffSetsWithAttributes(new GetTakeOffSetsWIthAttributesRequest()).TakeOffSets;

            lock (_takeOffSetLockObject)
            {
                // The projection calls LoadTakeOffAttributes, which changes state. ToArray forces
                // it to run here, inside the lock, so each set's attribute entry exists before the
                // sets are added.
                var takeOffSets = dtos.Select(dto =>
                {
                    var takeOffSetItemViewModel = new TakeOffSetItemViewModel(dto);
                    LoadTakeOffAttributes(dto.Id, dto.Attributes);
                    return takeOffSetItemViewModel;
                }).ToArray();

                _takeOffSets.AddRange(takeOffSets);
            }
            IsLoaded = true;
        }

        /// <summary>
        /// The key is the take-off set id passed in by Load. A missing entry is created first, so a
        /// set with null attributes still gets an empty collection and later GetTakeOffAttributes
        /// calls for it succeed.
        /// </summary>
        private void LoadTakeOffAttributes(Guid takeOffId, IEnumerable<TakeOffAttributeMetadataDto> attributes)
        {
            if (!_takeOffAttributes.ContainsKey(takeOffId))
            {
                _takeOffAttributes.Add(takeOffId, new BindableCollectionEx<TakeOffAttributeViewModel>(true));
            }

            if (attributes != null)
            {
                _takeOffAttributes[takeOffId].AddRange(attributes.Select(dto =>
                {
                    var vm = new TakeOffAttributeViewModel(_clientEventBroker, Guid.Empty);
                    return vm.UpdateFrom(dto);
                }));
            }
        }

        public BindableCollectionEx<TakeOffSetItemViewModel> GetTakeOffSets()
        {
            return _takeOffSets;
        }

        /// <summary>
        /// Direct dictionary lookup: an id with no entry throws KeyNotFoundException instead of
        /// returning null or an empty collection.
        /// </summary>
        public BindableCollectionEx<TakeOffAttributeViewModel> GetTakeOffAttributes(Guid takeOffId)
        {
            return _takeOffAttributes[takeOffId];
        }

        public IEnumerable<TakeOffAttributeViewModel> AllTakeOffAttributes
        {
            // Takes a snapshot array across all sets at call time; later changes to the
            // collections do not show up in it.
            get { return _takeOffAttributes.Values.SelectMany(v => v).ToArray(); }
        }

        public Guid GetTakeOffAttributesLockId(Guid takeOffId)
        {
            // First throws InvalidOperationException when no cached set has this id.
            return _takeOffSets.First(t => t.Id == takeOffId).TakeOffAttributesLockRecordId;
        }

        /// <summary>
        /// Maps reference names to set ids and asks the query service for clipboard models of those
        /// sets. Names with no matching set are skipped, and repeated names are removed by
        /// Distinct. Example: with ignoreCase true, "wall" and "WALL" both become "WALL" and find a
        /// set named "Wall".
        /// </summary>
        public Calretec.ExpertEstimation.ClipboardModel.TakeOffSetClipboardModel[] GetClipboardModelForReferenceNames(IEnumerable<string> referenceNames, bool ignoreCase = false)
        {
            var ids = new List<Guid>();
            // ToDictionary throws on duplicate keys, so cached reference names must be unique, and
            // unique after upper-casing when ignoreCase is true.
            var takeOffSetsByReferenceName = _takeOffSets.ToDictionary(i => ignoreCase ? i.ReferenceName.ToUpperInvariant() : i.ReferenceName);

            referenceNames.Distinct().Where(name => takeOffSetsByReferenceName.ContainsKey(ignoreCase ? name.ToUpperInvariant() : name))
                .ForEach(name => ids.Add(takeOffSetsByReferenceName[ignoreCase ? name.ToUpperInvariant() : name].Id));            
            return _takeOffQueryService.GetTakeOffSetForClipboard(new GetTakeOffSetForClipboardRequest {TakeOffSetIds = ids}).ClipboardModels.ToArray();
        }

        /// <summary>
        /// Resolves a "SetReferenceName.Define" string to set and line ids, returning null whenever
        /// any step fails. Example: "Wall.Height" splits into "Wall" and "Height". "Wall" is
        /// matched case-insensitively against cached reference names, then the server take-off for
        /// that set is searched for a line whose Define equals "Height", ignoring case.
        /// </summary>
        public TakeOffInfoModel GetTakeOffInfo(string define)
        {
            if (define.IsNullOrWhiteSpace())
            {
                return null;
            }

            var components = define.Split('.');

            // Exactly one dot is required: "A.B.C" gives three parts and "Wall" gives one, and
            // both return null.
            if (components.Length != 2)
            {
                return null;
            }

            // Catches an empty side such as "Wall." or ".Height", whose parts include an empty
            // string.
            if (components.Any(i => i.IsNullOrWhiteSpace()))
            {
                return null;
            }
            
            var takeOff = _takeOffSets.FirstOrDefault(i => i.ReferenceName.Equals(components[0], StringComparison.InvariantCultureIgnoreCase));

            if (takeOff == null)
            {
                return null;
            }

            // This step calls the server each time; only the set lookup uses the cache.
            var takeOffLine = _takeOffQueryService.GetTakeOff(new GetTakeOffRequest { TakeOffSetId = takeOff.Id }).TakeOff.Lines.FirstOrDefault(i=> i.Define != null && i.Define.Equals(components[1], StringComparison.InvariantCultureIgnoreCase));

            if (takeOffLine != null)
            {
                return new TakeOffInfoModel(takeOff.Id, takeOffLine.Id);
            }

            return null;
        }

        public IReadOnlyCollection<Calretec.ExpertEstimation.WebServices.TakeOff.TakeOffLineDto> GetTakeOffLines(Guid takeOffSetId)
        {
            // The null-conditional returns null when the response carries no take-off, instead of
            // throwing.
            return _takeOffQueryService.GetTakeOff(new GetTakeOffRequest() { TakeOffSetId = takeOffSetId }).TakeOff?.Lines;
        }

        public string[] AreDefinesInUse(Dictionary<Guid, string[]> definesByTakeOffSetId)
        {
            // Passed straight to the command service; the result is whatever the service reports
            // as in use.
            return _takeOffSetCommandService.AreDefinesInUse(new AreDefinesInUseRequest(definesByTakeOffSetId)).DefinesInUse;
        }

        private void RemoveTakeOffSet(TakeOffSetItemViewModel takeOffSet)
        {
            _takeOffSets.Remove(takeOffSet);
        }

        #region Messages

        /// <summary>
        /// Every handler marked HandleInBackground reads or changes the shared collections, and the
        /// set and attribute add/remove handlers do so inside the lock.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffSetAddedMessage message)
        {
            lock (_takeOffSetLockObject)
            {
                // A set already cached is ignored, which also keeps the Dictionary.Add below from
                // throwing on a duplicate key for the same id.
                if (_takeOffSets.Any(t => t.Id == message.TakeOffSet.Id))
                {
                    return;
                }

                // Lazy sequence; it is enumerated when passed to the BindableCollectionEx
                // constructor two lines down.
                var takeOffAttributeViewModels = message.TakeOffSet.Attributes.Select(a =>
                {
                    var vm = new TakeOffAttributeViewModel(_clientEventBroker, Guid.Empty);
                    return vm.UpdateFrom(a);
                });

                _takeOffSets.Add(new TakeOffSetItemViewModel(message.TakeOffSet));
                _takeOffAttributes.Add(message.TakeOffSet.Id, new BindableCollectionEx<TakeOffAttributeViewModel>(takeOffAttributeViewModels, true));
                // Published inside the lock, after both the set and its attribute collection are
                // in place.
                _clientEventBroker.PublishClientMessage(new TakeOffSetAddedClientMessage(message.TakeOffSet.Id, message.TakeOffSet.Name, message.TakeOffSet.ReferenceName));
            }
        }

        /// <summary>
        /// Builds the same cache entries as the added handler, but tolerates null Attributes and
        /// publishes a reinsert message that carries no ids.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffSetReInsertedMessage message)
        {
            lock (_takeOffSetLockObject)
            {
                if (_takeOffSets.Any(t => t.Id == message.TakeOffSet.Id))
                {
                    return;
                }

                _takeOffSets.Add(new TakeOffSetItemViewModel(message.TakeOffSet));
                _takeOffAttributes.Add(message.TakeOffSet.Id, new BindableCollectionEx<TakeOffAttributeViewModel>(true));

                if (message.TakeOffSet.Attributes != null)
                {
                    _takeOffAttributes[message.TakeOffSet.Id].AddRange(message.TakeOffSet.Attributes.Select(dto =>
                    {
                        var vm = new TakeOffAttributeViewModel(_clientEventBroker, Guid.Empty);
                        return vm.UpdateFrom(dto);
                    }));
                }

                _clientEventBroker.PublishClientMessage(new TakeOffSetsReinsertedClientMessage());
            }
        }

        /// <summary>
        /// Same cache updates as the reinsert handler, but no client message is published
        /// afterwards.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffSetPastedMessage message)
        {
            lock (_takeOffSetLockObject)
            {
                if (_takeOffSets.Any(t => t.Id == message.TakeOffSet.Id))
                {
                    return;
                }

                _takeOffSets.Add(new TakeOffSetItemViewModel(message.TakeOffSet));                
                _takeOffAttributes.Add(message.TakeOffSet.Id, new BindableCollectionEx<TakeOffAttributeViewModel>(true));
                if (message.TakeOffSet.Attributes != null)
                {
                    _takeOffAttributes[message.TakeOffSet.Id].AddRange(message.TakeOffSet.Attributes.Select(dto =>
                    {
                        var vm = new TakeOffAttributeViewModel(_clientEventBroker, Guid.Empty);
                        return vm.UpdateFrom(dto);
                    }));
                }
            }
        }

        [HandleInBackground]
        public void Handle(TakeOffSetsRemovedMessage message)
        {
            lock (_takeOffSetLockObject)
            {
                // Each id is handled on its own: a missing set or missing attribute entry is
                // skipped, so partly unknown id lists still remove what is cached.
                foreach (var takeOffSetId in message.TakeOffSetIds)
                {
                    var takeOffSet = _takeOffSets.FirstOrDefault(t => t.Id == takeOffSetId);
                    if (takeOffSet != null)
                    {
                        RemoveTakeOffSet(takeOffSet);
                    }

                    if (_takeOffAttributes.ContainsKey(takeOffSetId))
                    {
                        // Clearing before removal empties the collection for any holder of the
                        // reference returned earlier by GetTakeOffAttributes.
                        _takeOffAttributes[takeOffSetId].Clear();
                        _takeOffAttributes.Remove(takeOffSetId);
                    }
                }

                // One message is published per removal batch, even when none of the ids were
                // cached.
                _clientEventBroker.PublishClientMessage(new TakeOffSetRemovedClientMessage());
            }
        }

        /// <summary>
        /// Only sets already cached are updated; DTOs for unknown ids are ignored and no new sets
        /// are added.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffSetsUpdatedMessage message)
        {
            foreach (var dto in message.TakeOffSets)
            {
                var takeOffSet = _takeOffSets.FirstOrDefault(i => i.Id == dto.Id);

                if (takeOffSet != null)
                {
                    takeOffSet.UpdateFrom(dto);
                }
            }
        }

        [HandleInBackground]
        public void Handle(TakeOffSetNameChangedMessage message)
        {
            // An unknown set id ends the handler with no client message; the reference-name and
            // description handlers below do the same.
            var takeOffSet = _takeOffSets.FirstOrDefault(i => i.Id == message.TakeOffSetId);

            if (takeOffSet == null)
            {
                return;
            }

            takeOffSet.Name = message.Name;
            _clientEventBroker.PublishClientMessage(new TakeOffSetNameChangedClientMessage(takeOffSet.Id, takeOffSet.Name));
        }

        [HandleInBackground]
        public void Handle(TakeOffSetReferenceNameChangedMessage message)
        {
            var takeOffSet = _takeOffSets.FirstOrDefault(i => i.Id == message.TakeOffSetId);
            if (takeOffSet == null)
            {
                return;
            }

            takeOffSet.ReferenceName = message.ReferenceName;
            _clientEventBroker.PublishClientMessage(new TakeOffSetReferenceNameChangedClientMessage(takeOffSet.Id,
                takeOffSet.ReferenceName));
        }

        [HandleInBackground]
        public void Handle(TakeOffSetDescriptionChangedMessage message)
        {
            var takeOffSet = _takeOffSets.FirstOrDefault(i => i.Id == message.TakeOffSetId);

            if (takeOffSet == null)
            {
                return;
            }

            // Only the view model changes; no client message is published for a description
            // change.
            takeOffSet.Description = message.Description;
        }

        [HandleInBackground]
        public void Handle(TakeOffAttributesAddedMessage message)
        {
            // Returns before taking the lock, so an empty batch publishes no message.
            if (!message.AddedAttributes.Any())
            {
                return;
            }

            IEnumerable<Guid> takeOffAttributeIds;
            lock (_takeOffSetLockObject)
            {
                // The indexer throws KeyNotFoundException if the set was never cached.
                var toAttributes = _takeOffAttributes[message.TakeOffId];
                // Attributes whose id is already in the set's collection are skipped. Example:
                // cached {A} and message {A, B} add only B, so the published ids are [B].
                var addedAttributes = message.AddedAttributes.Where(a => toAttributes.All(toa => toa.Id != a.Id))
                    .Select(dto =>
                    {
                        var vm = new TakeOffAttributeViewModel(_clientEventBroker, Guid.Empty);
                        return vm.UpdateFrom(dto);
                    }).ToArray();

                toAttributes.AddRange(addedAttributes);

                takeOffAttributeIds = addedAttributes.Select(a => a.Id).ToArray();
            }
            // Published after the lock is released, carrying only ids that were actually added.
            _clientEventBroker.PublishClientMessage(new TakeOffAttributesAddedClientMessage(message.TakeOffId, takeOffAttributeIds));
        }

        [HandleInBackground]
        public void Handle(TakeOffAttributesRemovedMessage message)
        {
            if (!message.RemovedAttributes.Any())
            {
                return;
            }

            IEnumerable<Guid> takeOffAttributeIds;
            lock (_takeOffSetLockObject)
            {
                var toAttributes = _takeOffAttributes[message.TakeOffId];
                // Built from the cached collection, so message ids that are not cached are
                // ignored. ToArray takes a snapshot before RemoveRange, so the collection is not
                // changed while it is being enumerated.
                var removedAttributes =
                    toAttributes.Where(i => message.RemovedAttributes.Any(r => r.Id == i.Id))
                        .ToArray();

                toAttributes.RemoveRange(removedAttributes);

                takeOffAttributeIds = removedAttributes.Select(r => r.Id).ToArray();
            }
            // The published ids are the ones really removed, which can be fewer than the message
            // listed.
            _clientEventBroker.PublishClientMessage(new TakeOffAttributesRemovedClientMessage(message.TakeOffId, takeOffAttributeIds));
        }

        [HandleInBackground]
        public void Handle(TakeOffAttributeSortOrderChangedMessage message)
        {
            // Returns early when no set holds the attribute, which lets the First call below
            // always find a match.
            if (_takeOffAttributes.All(toa=> toa.Value.All(a => a.Id != message.TakeOffAttributeId)))
            {
                return;
            }

            // The first dictionary entry whose collection holds the id; its Key, the set id, goes
            // into the client message.
            var takeOffAttributes = _takeOffAttributes.First(toa => toa.Value.Any(a => a.Id == message.TakeOffAttributeId));
            var takeOffAttribute = takeOffAttributes.Value.FirstOrDefault(a => a.Id == message.TakeOffAttributeId);

            if (takeOffAttribute == null)
            {
                return;
            }

            takeOffAttribute.SortOrder = message.SortOrder;
            _clientEventBroker.PublishClientMessage(new TakeOffAttributeSortOrderChangedClientMessage(takeOffAttributes.Key, takeOffAttribute.Id,  takeOffAttribute.SortOrder));
        }

        /// <summary>
        /// Uses the same search as the sort-order handler: find the owning set's entry, then the
        /// attribute, update it and publish with the set id.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffAttributeDescriptionChangedMessage message)
        {
            if (_takeOffAttributes.All(toa => toa.Value.All(a => a.Id != message.TakeOffAttributeId)))
            {
                return;
            }

            var takeOffAttributes = _takeOffAttributes.First(toa => toa.Value.Any(a => a.Id == message.TakeOffAttributeId));
            var takeOffAttribute = takeOffAttributes.Value.FirstOrDefault(a => a.Id == message.TakeOffAttributeId);

            if (takeOffAttribute == null)
            {
                return;
            }

            takeOffAttribute.Description = message.Description;
            _clientEventBroker.PublishClientMessage(new TakeOffAttributeDescriptionChangedClientMessage(takeOffAttributes.Key, takeOffAttribute.Id, takeOffAttribute.Description));
        }

        /// <summary>
        /// Same lookup pattern again; only the Name property and the message type differ.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffAttributeNameChangedMessage message)
        {
            if (_takeOffAttributes.All(toa => toa.Value.All(a => a.Id != message.TakeOffAttributeId)))
            {
                return;
            }

            var takeOffAttributes = _takeOffAttributes.First(toa => toa.Value.Any(a => a.Id == message.TakeOffAttributeId));
            var takeOffAttribute = takeOffAttributes.Value.FirstOrDefault(a => a.Id == message.TakeOffAttributeId);

            if (takeOffAttribute == null)
            {
                return;
            }

            takeOffAttribute.Name = message.Name;
            _clientEventBroker.PublishClientMessage(new TakeOffAttributeNameChangedClientMessage(takeOffAttributes.Key, takeOffAttribute.Id, takeOffAttribute.Name));
        }

        /// <summary>
        /// Nothing in the cache changes; the server message is only passed on as a client message
        /// with no data.
        /// </summary>
        [HandleInBackground]
        public void Handle(TakeOffDefinesAddedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new TakeOffSetDefinesAddedClientMessage());
        }

        [HandleInBackground]
        public void Handle(TakeOffDefinesUpdatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new TakeOffSetDefinesUpdatedClientMessage());
        }

        /// <summary>
        /// Unlike the other handlers it has no HandleInBackground attribute; it only passes the
        /// changed take-off id on in a client message.
        /// </summary>
        public void Handle(TakeOffChangedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new TakeOffSetChangedClientMessage(message.UpdatedTakeOffId));
        }

        #endregion Messages
    }
}
