/*
 * Links and unlinks item notes on the line items of a project's overhead cost schedule, which each
 * method loads for writing through the base class's unit of work. Each method fetches the
 * requested items with TryGetMany, calls the item's own add or remove link method, and returns
 * error messages keyed by item id. AddItemNoteToScheduleItems creates one fresh note through the
 * creation service before linking it. LinkNoteToItems links a note id the caller supplies. Only
 * LinkNoteToItems raises a ShardChanged fact, once for each item it links; the other two methods
 * only record failures.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.ItemNotes
{
    public class OverheadCostScheduleItemNoteLinkDomainService : DomainServiceThatWritesAggregates,
        IOverheadCostScheduleItemNoteLinkDomainService
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IItemNotesCreationDomainService _itemNotesCreationDomainService;

        public OverheadCostScheduleItemNoteLinkDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IItemNotesCreationDomainService itemNotesCreationDomainService) : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _itemNotesCreationDomainService = itemNotesCreationDomainService;
        }

        /// <summary>
        /// Creates one new note and links it to every found item. The result holds not-found
        /// messages for missing ids and one message for each item whose link call returned false.
        /// </summary>
        public AddOverheadCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(Guid projectId,
            string userName, List<Guid> scheduleItemIds)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToUpdate = overheadCostSchedule.ItemsById
                .TryGetMany(scheduleItemIds.ToArray()).ToArray();

            // Each requested id is checked against the items TryGetMany returned, and an id with
            // no match gets a not-found message. Found ids never become keys here, so the Add
            // calls below do not meet a key from this step.
            var failedScheduleItems = scheduleItemIds
                .Where(id => itemsToUpdate.None(i=>i.Id == id))
                .ToDictionaryWithCapacity(k => k, _ => new[] { $"Overhead Cost Schedule Item not found." });

            // The note is created only when at least one item exists, so a request that names no
            // existing items leaves the project without a new note.
            if (itemsToUpdate.Any())
            {
                // Add new item note to project
                var note = _itemNotesCreationDomainService.CreateItemNote(
                    projectId,
                    "Overhead Schedule Note",
                    "",
                    0,
                    userName);

                foreach (var shard in itemsToUpdate)
                {
                    var linkSuccess = shard.AddItemNoteLink(projectId, note.Id);

                    if (!linkSuccess)
                        failedScheduleItems.Add(shard.Id, 
                            new[] { $"Unable to add link to Item Note with Id {note.Id} for Overhead Cost Schedule Item Line {shard.LineNumber}" });
                }
            }

            return new AddOverheadCostScheduleItemNoteToScheduleItemsResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }

        /// <summary>
        /// Calls RemoveItemNoteLink once for each pair of found item and note id; two items and
        /// three note ids make six calls.
        /// </summary>
        public RemoveOverheadCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(Guid projectId,
            List<Guid> scheduleItemIds, List<Guid> itemNoteIds)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToUpdate = overheadCostSchedule.ItemsById
                .TryGetMany(scheduleItemIds).ToArray();

            var failedScheduleItems = scheduleItemIds
                .Where(id => itemsToUpdate.None(i=>i.Id == id))
                .ToDictionaryWithCapacity(k => k, _ => new[] { $"Overhead Cost Schedule Item not found." });

            foreach (var shard in itemsToUpdate)
            {
                // A further failure for the same item is appended to that item's messages.
                foreach (var itemNoteId in itemNoteIds)
                {
                    var linkSuccess = shard.RemoveItemNoteLink(projectId, itemNoteId);

                    if (!linkSuccess)
                    {
                        var message = $"Unable to remove link to Item Note with Id {itemNoteId} from Overhead Cost Schedule Item Line {shard.LineNumber}";
                        // A found item starts with no entry, so its first failure creates the
                        // array and each later failure copies it with one more message; three
                        // failed note ids leave three messages under that item.
                        failedScheduleItems[shard.Id] = failedScheduleItems.TryGetValue(shard.Id, out var existing)
                            ? existing.Concat(new[] { message }).ToArray()
                            : new[] { message };
                    }
                }
            }

            return new RemoveOverheadCostScheduleItemLinkToItemNotesResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }

        public LinkOverheadCostScheduleItemNoteToItemsResponse LinkNoteToItems(Guid projectId, 
            string currentContextUsername, Guid noteId, List<Guid> scheduleItemIds)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToUpdate = overheadCostSchedule.ItemsById
                .TryGetMany(scheduleItemIds.ToArray()).ToArray();

            // The dictionary starts empty and only failed links fill it, so requested ids that
            // TryGetMany does not return are absent from the result.
            var failedScheduleItems = new Dictionary<Guid, string[]>();
            foreach (var shard in itemsToUpdate)
            {
                var linkSuccess = shard.AddItemNoteLink(projectId, noteId);
                if (linkSuccess)
                    DomainFacts.Raise(new ShardChanged(shard));
                else
                    failedScheduleItems.Add(shard.Id, 
                        new[] { $"Unable to link to Item Note with Id {noteId} from Overhead Cost Schedule Item Line {shard.LineNumber}" });
            }

            return new LinkOverheadCostScheduleItemNoteToItemsResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }
    }
}
