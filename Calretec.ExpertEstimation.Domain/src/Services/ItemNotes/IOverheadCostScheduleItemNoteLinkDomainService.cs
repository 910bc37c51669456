using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.ItemNotes
{
    /// <summary>
    /// Provides services for OCS item notes link management.
    /// </summary>
    public interface IOverheadCostScheduleItemNoteLinkDomainService
    {
        /// <summary>
        /// Adds an item note and links it to scheudle items.
        /// </summary>
        AddOverheadCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(Guid projectId, string userName, List<Guid> scheduleItemIds);

        /// <summary> Removes link between the specified project's schedule item and the specified item note. </summary>
        /// <remarks> If the item note is left with no links it is removed as well. </remarks>
        RemoveOverheadCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(Guid projectId, List<Guid> scheduleItemIds, List<Guid> itemNoteIds);

        /// <summary> Links the specified item note to the specified schedule items. </summary>
        LinkOverheadCostScheduleItemNoteToItemsResponse LinkNoteToItems(Guid projectId, string currentContextUsername, Guid noteId, List<Guid> scheduleItemIds);
    }
}
