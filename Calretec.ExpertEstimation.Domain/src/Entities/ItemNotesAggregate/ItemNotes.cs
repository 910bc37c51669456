/*
 * Keeps a project's notes, with each note id appearing at most once. A domain fact is raised only
 * when a note is actually added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate
{
    [ProtoContract(Surrogate = typeof(ItemNotesSurrogate))]
    public class ItemNotes : OneToOneAggregateOfAProject, IItemNotes, IGetPersisted
    {
        private readonly List<IItemNote> _notes;

        public ItemNotes()
        {
            _notes = new List<IItemNote>();
        }

        public ItemNotes(Guid projectId)
            : base(projectId)
        {
            _notes = new List<IItemNote>();
        }

        /// <summary>
        /// Null notes gives an empty list; the supplied notes are not checked for duplicate ids.
        /// </summary>
        [JsonConstructor]
        public ItemNotes(Guid projectId, IEnumerable<IItemNote> notes)
            : this(projectId)
        {
            if (notes != null)
            {
                _notes.AddRange(notes);
            }
        }

        public IEnumerable<IItemNote> Notes => _notes;

        public bool AddItemNote(IItemNote note, Guid projectId)
        {
            // Empty ids and duplicate ids are rejected without an exception. A null note throws
            // NullReferenceException here.
            if (note.Id == Guid.Empty || _notes.Any(n => n.Id == note.Id))
            {
                return false;
            }
            
            _notes.Add(note);
            
            DomainFacts.Raise(new ItemNoteAddedFact(projectId, note));
            return true;
        }
        
        public bool RemoveItemNote(Guid noteId, Guid projectId)
        {
            // Looks the note up by id first, so the list removes that exact instance.
            var itemNote = _notes.FirstOrDefault(n => n.Id == noteId);

            if (itemNote == null)
            {
                return false;
            }
            
            var success = _notes.Remove(itemNote);

            // The fact is raised only when the list reports that the note was removed.
            if (success)
            {
                DomainFacts.Raise(new ItemNoteRemovedFact(projectId, noteId));
            }

            return success;
        }
    }
}
