/*
 * Fact recording that a note was added to an item, carrying the new note, which cannot be replaced
 * after construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ItemNotes
{
    public class ItemNoteAddedFact : ProjectRelatedFact
    {
        public ItemNoteAddedFact(Guid projectId, IItemNote newItemNote)
            : base(projectId)
        {
            NewItemNote = newItemNote;
        }

        public IItemNote NewItemNote { get; private set; }
    }
}
