/*
 * Fact recording that an item note was removed, holding the removed note's id rather than the note
 * object.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ItemNotes
{
    public class ItemNoteRemovedFact : ProjectRelatedFact
    {
        public ItemNoteRemovedFact(Guid projectId, Guid removedNoteId) : 
            base(projectId)
        {
            RemovedNoteId = removedNoteId;
        }

        public Guid RemovedNoteId { get; private set; }
    }
}
