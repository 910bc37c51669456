/*
 * Fact recording that an item note's content changed; it carries the note after the update and
 * none of the earlier content.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ItemNotes
{
    public class ItemNoteContentUpdatedFact : ProjectRelatedFact
    {
        public ItemNoteContentUpdatedFact(Guid projectId, IItemNote updatedItemNote)
            : base(projectId)
        {
            UpdatedItemNote = updatedItemNote;
        }

        public IItemNote UpdatedItemNote { get; private set; }
    }
}
