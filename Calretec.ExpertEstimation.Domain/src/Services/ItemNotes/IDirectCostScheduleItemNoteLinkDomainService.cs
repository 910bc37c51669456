using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.ItemNotes
{
    /// <summary>
    /// Provides services for DCS item notes link management.
    /// </summary>
    public interface IDirectCostScheduleItemNoteLinkDomainService
    {
        /// <summary>
        /// Adds an item note and links it to scheudle items.
        /// </summary>
        AddDirectCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(Guid projectId, string userName, IEnumerable<Guid> scheduleItemIds);

        /// <summary> Removes link between the specified project's schedule item and the specified item note. </summary>
        /// <remarks> If the item note is left with no links it is removed as well. </remarks>
        RemoveDirectCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(Guid projectId, IEnumerable<Guid> scheduleItemIds, IEnumerable<Guid> itemNoteIds);

        /// <summary> Links the specified item note to the specified schedule items. </summary>
        LinkDirectCostScheduleItemNoteToItemsResponse LinkNoteToItems(Guid currentContextProjectId,
            string currentContextUsername, Guid noteId, List<Guid> scheduleItemIds );
    }
}
