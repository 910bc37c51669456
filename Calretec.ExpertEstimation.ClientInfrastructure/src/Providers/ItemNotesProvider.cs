/*
 * Keeps an in-memory cache of item note models keyed by note id, filled by Load from the item
 * notes query service and kept current by handlers for add, remove, title and content messages.
 * Each handler that changes the cache publishes a client message listing only the affected ids,
 * and publishes nothing when no id matched. For every cached note it also tracks how many direct
 * and overhead cost schedule items link to it. Those counts are rebuilt from the two cost schedule
 * providers when Notes is read, when Load runs and when any link or unlink message arrives.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ItemNotes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class ItemNotesProvider : IItemNotesProvider,
        IHandle<ItemNoteAddedMessage>,
        IHandle<ItemNoteRemovedMessage>,
        IHandle<ItemNoteTitlesUpdatedMessage>,
        IHandle<ItemNoteContentsUpdatedMessage>,
        IHandle<DirectCostScheduleItemNotesLinkedClientMessage>,
        IHandle<DirectCostScheduleItemNotesUnlinkedClientMessage>,
        IHandle<OverheadCostScheduleItemNotesLinkedClientMessage>,
        IHandle<OverheadCostScheduleItemNotesUnlinkedClientMessage>
    {
        /// <summary>
        /// Shared by Load, Clear and the handlers; Clear, Load, the add and remove handlers and the
        /// link count refresh change or walk it only while holding _notesLock.
        /// </summary>
        private readonly IDictionary<Guid, ItemNoteModel> _notes = new Dictionary<Guid, ItemNoteModel>();
        private readonly object _notesLock = new object();
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IItemNotesQueryService _itemNotesQueryService;
        private readonly ItemNoteModel.Factory _itemNoteModelFactory;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        /// <summary>
        /// Both count maps are replaced whole by LoadItemLinkCounts and stay null until the first
        /// refresh.
        /// </summary>
        private Dictionary<Guid, int> _directCostItemNoteLinkCountById;
        private Dictionary<Guid, int> _overheadCostItemNoteLinkCountById;

        public ItemNotesProvider(
            IClientEventBroker clientEventBroker,
            IItemNotesQueryService itemNotesQueryService,
            ItemNoteModel.Factory itemNoteModelFactory,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider)
        {
            _clientEventBroker = clientEventBroker;
            _itemNotesQueryService = itemNotesQueryService;
            _itemNoteModelFactory = itemNoteModelFactory;
            _directCostScheduleProvider = directCostScheduleProvider;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
        }

        public IEnumerable<ItemNoteModel> Notes
        {
            get
            {
                // Each read recomputes every link count and publishes a counts-updated message
                // before the snapshot is taken.
                RefreshKnownItemNoteLinkCounts();
                lock (_notesLock)
                {
                    // ToList returns a copy, so callers can enumerate it while background handlers
                    // add or remove entries.
                    return _notes.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Ids with no cached note are skipped without error; results follow the order of noteIds,
        /// and an id repeated in the input yields the same model twice.
        /// </summary>
        public IEnumerable<ItemNoteModel> GetItemNotesById(Guid[] noteIds)
        {
            var results = new List<ItemNoteModel>();
            foreach (var noteId in noteIds)
            {
                if (_notes.TryGetValue(noteId, out var matched))
                {
                    results.Add(matched);
                }
            }
            return results;
        }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Only the notes are dropped; the link count maps keep their last values until the next
        /// refresh.
        /// </summary>
        public void Clear()
        {
            lock (_notesLock)
            {
                _notes.Clear();
            }
            IsLoaded = false;
        }

        /// <summary>
        /// Counts every occurrence of a note id across all items, e.g. items A [n1, n2] and B [n1]
        /// give {n1: 2, n2: 1}; an id listed twice on one item counts twice.
        /// </summary>
        private void LoadItemLinkCounts()
        {
            _directCostItemNoteLinkCountById = _directCostScheduleProvider.Items
                .SelectMany(i => i.LinkedItemNoteIds)
                .GroupBy(id => id)
                .ToDictionary(k => k.Key, v => v.Count());

            _overheadCostItemNoteLinkCountById = _overheadCostScheduleProvider.Items
                .SelectMany(i => i.LinkedItemNoteIds)
                .GroupBy(id => id)
                .ToDictionary(k => k.Key, v => v.Count());
        }

        private void RefreshKnownItemNoteLinkCounts()
        {
            lock (_notesLock)
            {
                LoadItemLinkCounts();
                foreach (var note in _notes.Values)
                {
                    // GetValueOrDefault gives 0 for a note no item links to, so unlinked notes are
                    // reset rather than keeping an old count.
                    note.DirectCostItemLinkCount = _directCostItemNoteLinkCountById.GetValueOrDefault(note.Id);
                    note.OverheadCostItemLinkCount = _overheadCostItemNoteLinkCountById.GetValueOrDefault(note.Id);
                }
            }

            // Published outside the lock and on every refresh, even when no note exists or no
            // count changed.
            _clientEventBroker.PublishClientMessage(new ItemNotesLinkCountsUpdatedClientMessage());
        }

        /// <summary>
        /// Reload item notes from the back-end service, effectively discarding the
        /// current internal state.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // Clearing first sets IsLoaded to false for the whole reload.
            Clear();

            // The Select is deferred, so the factory runs only when ToDictionary enumerates it
            // inside the lock; duplicate ids from the service make ToDictionary throw before
            // anything is added.
            var notes = _itemNotesQueryService
                .GetItemNotes(new GetItemNotesRequest())
                .ItemNotes
                .Select(n => _itemNoteModelFactory(n));

            lock (_notesLock)
            {
                _notes.AddRange(notes.ToDictionary(k => k.Id));
            }
            RefreshKnownItemNoteLinkCounts();
            // IsLoaded becomes true only after the counts are applied; if the query or factory
            // throws, it stays false and the cache stays empty.
            IsLoaded = true;
        }

        [HandleInBackground]
        public void Handle(ItemNoteAddedMessage message)
        {
            var newNoteIds = new HashSet<Guid>();
            lock (_notesLock)
            {
                // Keeps only incoming notes whose ids are not yet cached, so a repeated add
                // message cannot make Dictionary.Add throw; an empty result returns inside the
                // lock and publishes nothing.
                var knownNotesById = message.NewItemNotesById
                    .Where(n => !_notes.ContainsKey(n.Key)).ToList();
                if (knownNotesById.None()) return;

                foreach (var noteKeyValue in knownNotesById)
                {
                    _notes.Add(noteKeyValue.Key, _itemNoteModelFactory(noteKeyValue.Value));
                    newNoteIds.Add(noteKeyValue.Key);
                }
            }

            // New models are not given link counts here; they pick them up on the next refresh.
            _clientEventBroker.PublishClientMessage(new ItemNotesAddedClientMessage(newNoteIds.ToArray()));
        }

        [HandleInBackground]
        public void Handle(ItemNoteRemovedMessage message)
        {
            var removedNoteIds = new HashSet<Guid>();
            lock (_notesLock)
            {
                // Only ids that are actually cached are removed and reported, so unknown or
                // repeated ids produce no message.
                var knownNoteIds = message.RemovedItemNoteIds
                    .Where(nId => _notes.ContainsKey(nId)).ToList();
                if (knownNoteIds.None()) return;

                foreach (var noteId in knownNoteIds)
                {
                    _notes.Remove(noteId);
                    removedNoteIds.Add(noteId);
                }
            }

            _clientEventBroker.PublishClientMessage(new ItemNotesRemovedClientMessage(removedNoteIds.ToArray()));
        }

        [HandleInBackground]
        public void Handle(ItemNoteTitlesUpdatedMessage message)
        {
            var updatedModelIds = new List<Guid>();
            var updatedTitleDictionary = message.ItemNoteTitleById;
            foreach (var updatedTitleById in updatedTitleDictionary)
            {
                // Models are updated in place, so views already holding a model see the new title;
                // ids not in the cache are ignored.
                if (!_notes.TryGetValue(updatedTitleById.Key, out ItemNoteModel noteModel)) continue;
                noteModel.Title = updatedTitleById.Value;
                updatedModelIds.Add(updatedTitleById.Key);
            }

            // The client message is sent only when at least one cached note was changed.
            if (updatedModelIds.Any())
            {
                _clientEventBroker.PublishClientMessage(new ItemNoteTitlesUpdatedClientMessage(updatedModelIds.ToArray()));
            }
        }

        [HandleInBackground]
        public void Handle(ItemNoteContentsUpdatedMessage message)
        {
            var updatedModelIds = new List<Guid>();
            // Same pattern as the title handler, but it writes each value to the model's Content
            // and reports ids through a contents message.
            var updatedTitleDictionary = message.ItemNoteContentById;
            foreach (var updatedTitleById in updatedTitleDictionary)
            {
                if (!_notes.TryGetValue(updatedTitleById.Key, out ItemNoteModel noteModel)) continue;
                noteModel.Content = updatedTitleById.Value;
                updatedModelIds.Add(updatedTitleById.Key);
            }

            if (updatedModelIds.Any())
            {
                _clientEventBroker.PublishClientMessage(new ItemNoteContentsUpdatedClientMessage(updatedModelIds.ToArray()));
            }
        }

        /// <summary>
        /// None of the four link and unlink handlers reads its message; each recomputes all counts
        /// from the cost schedule providers.
        /// </summary>
        public void Handle(DirectCostScheduleItemNotesLinkedClientMessage message)
        {
            RefreshKnownItemNoteLinkCounts();
        }

        public void Handle(DirectCostScheduleItemNotesUnlinkedClientMessage message)
        {
            RefreshKnownItemNoteLinkCounts();
        }

        public void Handle(OverheadCostScheduleItemNotesLinkedClientMessage message)
        {
            RefreshKnownItemNoteLinkCounts();
        }

        public void Handle(OverheadCostScheduleItemNotesUnlinkedClientMessage message)
        {
            RefreshKnownItemNoteLinkCounts();
        }
    }
}
