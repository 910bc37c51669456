using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes
{
    /// <summary>
    /// Dto used to save selected direct and overhead cost schedule items to a note.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ItemNoteSelectionSaveRequestDto
    {
        /// <summary>
        /// Constructs a new ItemNoteSelectionSaveRequestDto
        /// </summary>
        /// <param name="itemNoteId"></param>
        public ItemNoteSelectionSaveRequestDto(Guid itemNoteId)
        {
            // Only the note id is set here; all four id sets start empty and must be filled before
            // the change checks mean anything.
            ItemNoteId = itemNoteId;
        }

        /// <summary>
        /// The item note which the selected items are being saved to.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ItemNoteId { get; set; }

        /// <summary>
        /// Contains the list of direct cost schedule items that were selected when
        /// loaded. This allows a determination of what changed when overwriting
        /// the collection.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public ISet<Guid> OriginallySelectedDirectCostScheduleItemIds { get; set; } = new HashSet<Guid>();

        /// <summary>
        /// Contains the list of overhead cost schedule items that were selected when loaded.
        /// This allows a determination of what changed when overwriting the collection.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public ISet<Guid> OriginallySelectedOverheadCostScheduleItemIds { get; set; } = new HashSet<Guid>();

        /// <summary>
        /// Contains the list of direct cost schedule items that are to be joined with
        /// the item note prior to saving.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public ISet<Guid> SelectedDirectCostScheduleItemIds { get; set; } = new HashSet<Guid>();

        /// <summary>
        /// Contains the list of overhead cost schedule items that are to be joined with
        /// the item note prior to saving.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public ISet<Guid> SelectedOverheadCostScheduleItemIds { get; set; } = new HashSet<Guid>();

        /// <summary>
        /// Specifies if there were any changes in the direct cost schedule items that need
        /// to be addressed on the save request.
        /// </summary>
        /// <returns></returns>
        public bool HasDirectItemAllocationChanges
        {
            // Each call recomputes the comparison from the current set contents, so a caller may
            // edit the sets and read this again.
            get => CollectionsHaveDifferences(OriginallySelectedDirectCostScheduleItemIds,
                                              SelectedDirectCostScheduleItemIds);
        }

        /// <summary>
        /// Specifies if there were any changes in the overhead cost schedule items that need to
        /// be addressed on the save request.
        /// </summary>
        /// <returns></returns>
        public bool HasOverheadItemAllocationChanges
        {
            // Arguments are passed in reverse order to the direct-items check; the result is
            // unchanged because the first two checks are symmetric and SequenceEqual compares both
            // sides.
            get => CollectionsHaveDifferences(SelectedOverheadCostScheduleItemIds,
                                              OriginallySelectedOverheadCostScheduleItemIds);
        }

        /// <summary>
        /// Specifies if the two given collections have any differences between them based
        /// on the underlying guid values.
        /// </summary>
        /// <param name="originalIds"></param>
        /// <param name="newIds"></param>
        /// <returns></returns>
        private bool CollectionsHaveDifferences(ISet<Guid> originalIds, ISet<Guid> newIds)
        {
            // Null and empty are treated alike, so an original of null and a new empty set report
            // no change.
            if (originalIds.IsNullOrEmpty())
            {
                // The before list was empty, so just return whether or not the updated list is null or
                // has contents
                return !newIds.IsNullOrEmpty();
            }

            // Reached only when the original set has contents, so this always returns true.
            if (newIds.IsNullOrEmpty())
            {
                // The after list was empty, so just return whether or not the original list is null or has contents
                return !originalIds.IsNullOrEmpty();
            }

            // Review both lists for any differences.
            return !newIds.SequenceEqual(originalIds);
        }
    }
}
