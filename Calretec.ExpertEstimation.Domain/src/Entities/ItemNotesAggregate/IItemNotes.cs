/*
 * Persistable collection of item notes; adding a note or removing one by id takes the project id
 * and returns a bool.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate
{
    public interface IItemNotes : IGetPersisted
    {
        IEnumerable<IItemNote> Notes { get; }

        bool AddItemNote(IItemNote note, Guid projectId);
        bool RemoveItemNote(Guid noteId, Guid projectId);
    }
}
