/*
 * Links and unlinks item notes on the line items of a project's direct cost schedule, which each
 * method loads for writing through the unit of work held by the base class. Each method picks the
 * requested items out of the schedule and calls the item's own add or remove link method. Each
 * success raises a ShardChanged fact for that item. Each failure becomes error messages in a
 * dictionary keyed by item id, which is returned in the response. AddItemNoteToScheduleItems
 * creates a fresh note through the creation service and links it, while LinkNoteToItems links a
 * note id the caller already has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.ItemNotes
{
    public class DirectCostScheduleItemNoteLinkDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemNoteLinkDomainService
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IItemNotesCreationDomainService _itemNotesCreationDomainService;

        public DirectCostScheduleItemNoteLinkDomainService(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IItemNotesCreationDomainService itemNotesCreationDomainService) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _itemNotesCreationDomainService = itemNotesCreationDomainService;
        }

        /// <summary>
        /// Creates one new note for the project and links it to every found item. The result has an
        /// entry for each requested id that matched no item or whose link call returned false, so
        /// an empty dictionary means every requested item took the link.
        /// </summary>
        public AddDirectCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(Guid projectId,
            string userName, IEnumerable<Guid> scheduleItemIds)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Filtering scans the schedule's items and tests each against the requested ids, so an
            // id repeated in the request still yields its item once.
            var itemsToUpdate = directCostSchedule.ItemsById.Values
                .Where(i => scheduleItemIds.Contains(i.Id)).ToArray();

            // Ids with no matching item get a not-found message, and ToDictionary throws if such
            // an id appears twice in the request. Found ids never become keys here, which keeps
            // the Dictionary.Add calls below from hitting an existing key.
            var failedScheduleItems = scheduleItemIds
                .Where(id => itemsToUpdate.None(i=>i.Id == id)).ToDictionary(k => k, _ => new[] { "Direct Cost Schedule Item not found." });

            // The note is created only when at least one item exists, so a request naming no
            // existing items creates no note.
            if (itemsToUpdate.Any())
            {
                // Add new item note to project
                var note = _itemNotesCreationDomainService.CreateItemNote(
                    projectId,
                    "Direct Schedule Note",
                    "",
                    0,
                    userName);

                foreach (var shard in itemsToUpdate)
                {
                    var linkSuccess = shard.AddItemNoteLink(projectId, note.Id);

                    if (linkSuccess)
                        DomainFacts.Raise(new ShardChanged(shard));
                    else
                        failedScheduleItems.Add(shard.Id, 
                            new[] { $"Unable to add link to Item Note with Id {note.Id} for Direct Cost Schedule Item Line {shard.LineNumber}" });
                }
            }

            return new AddDirectCostScheduleItemNoteToScheduleItemsResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }

        /// <summary>
        /// Tries every note id against every found item: two items and three note ids make six
        /// RemoveItemNoteLink calls. Each success raises its own ShardChanged, so one item can
        /// raise several.
        /// </summary>
        public RemoveDirectCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(Guid projectId,
            IEnumerable<Guid> scheduleItemIds, IEnumerable<Guid> itemNoteIds)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToUpdate = directCostSchedule.ItemsById.Values
                .Where(i => scheduleItemIds.Contains(i.Id)).ToArray();

            var failedScheduleItems = scheduleItemIds
                .Where(id => itemsToUpdate.None(i=>i.Id == id)).ToDictionary(k => k, _ => new[] { "Direct Cost Schedule Item not found." });

            foreach (var shard in itemsToUpdate)
            {
                // If several notes fail on the same item, their messages are collected under that
                // item's key.
                foreach (var itemNoteId in itemNoteIds)
                {
                    var linkSuccess = shard.RemoveItemNoteLink(projectId, itemNoteId);

                    if (linkSuccess)
                        DomainFacts.Raise(new ShardChanged(shard));
                    else
                    {
                        var message = $"Unable to remove link to Item Note with Id {itemNoteId} from Direct Cost Schedule Item Line {shard.LineNumber}";
                        // A found item has no not-found entry, so its first failure creates the
                        // array and each later one copies it with one more message; after two
                        // failed note ids the item holds two messages.
                        failedScheduleItems[shard.Id] = failedScheduleItems.TryGetValue(shard.Id, out var existing)
                            ? existing.Concat(new[] { message }).ToArray()
                            : new[] { message };
                    }
                }
            }

            return new RemoveDirectCostScheduleItemLinkToItemNotesResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }

        /// <summary>
        /// Requested ids that TryGetMany does not return get no entry in the result, because the
        /// failure dictionary starts empty and is filled only by failed link calls.
        /// </summary>
        public LinkDirectCostScheduleItemNoteToItemsResponse LinkNoteToItems(Guid projectId, string currentContextUsername, Guid noteId,
            List<Guid> scheduleItemIds)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToUpdate = directCostSchedule.ItemsById
                .TryGetMany(scheduleItemIds).ToArray();

            var failedScheduleItems = new Dictionary<Guid, string[]>();
            foreach (var shard in itemsToUpdate)
            {
                var linkSuccess = shard.AddItemNoteLink(projectId, noteId);
                if (linkSuccess)
                    DomainFacts.Raise(new ShardChanged(shard));
                else
                    failedScheduleItems.Add(shard.Id, 
                        new[] { $"Unable to link to Item Note with Id {noteId} from Direct Cost Schedule Item Line {shard.LineNumber}" });
            }

            return new LinkDirectCostScheduleItemNoteToItemsResponse
            {
                FailedUpdatedItems = failedScheduleItems
            };
        }
    }
}
