/*
 * Models a note with title, content and priority, and records who created and last changed it and
 * when. Title and content updates are rejected when blank or unchanged. Accepted updates stamp the
 * modification time and user and raise a domain fact for the given project. Priority changes
 * record no timestamp and raise no fact.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.ItemNotes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate
{
    [ProtoContract(Surrogate = typeof(ItemNoteSurrogate))]
    public class ItemNote : Entity, IItemNote, IGetPersisted
    {
        public ItemNote()
        {
        }

        /// <summary>
        /// Created uses the local clock with its offset. CreatedBy stays null when createdBy is
        /// null, empty or whitespace.
        /// </summary>
        public ItemNote(string title, string content, int priority = 0, string createdBy = null)
        {
            Title = title;
            Content = content;
            Priority = priority;
            Created = DateTimeOffset.Now;
    
            if (createdBy.IsNotNullOrWhiteSpace())
            {
                CreatedBy = createdBy;
            }
        }

        /// <summary>
        /// Runs the creating constructor first, then overwrites its Created timestamp with the
        /// stored one and restores the modification details.
        /// </summary>
        [JsonConstructor]
        public ItemNote(string title, string content, int priority, DateTimeOffset created, string createdBy = null, DateTimeOffset? modified = null, string modifiedBy = null)
            : this (title, content, priority, createdBy)
        {
            Created = created;
            Modified = modified;
            ModifiedBy = modifiedBy;
        }

        public int Priority { get; private set; }
        public string Title { get; private set; }
        public string Content { get; private set; }
        public DateTimeOffset Created { get; private set; }
        public string CreatedBy { get; private set; }
        public DateTimeOffset? Modified { get; private set; }
        public string ModifiedBy { get; private set; }

        public bool UpdateTitle(Guid projectId, string title, string modifiedBy = null)
        {
            // Blank titles are refused, so a title cannot be cleared through this method.
            if (title.IsNullOrWhiteSpace() || Title == title)
            {
                return false;
            }
            
            Title = title;
            // A null modifiedBy replaces any earlier ModifiedBy with null.
            UpdateLastModified(modifiedBy);

            // Raised after the state change, so the fact sees the new title.
            DomainFacts.Raise(new ItemNoteTitleUpdatedFact(projectId, this));

            return true;
        }
        
        public bool UpdateContent(Guid projectId, string content, string modifiedBy = null)
        {
            if (content.IsNullOrWhiteSpace() || Content == content)
            {
                return false;
            }
            
            Content = content;
            UpdateLastModified(modifiedBy);

            // Raised only after the content and modification stamp are updated.
            DomainFacts.Raise(new ItemNoteContentUpdatedFact(projectId, this));

            return true;
        }

        public bool UpdatePriority(Guid projectId, int priority)
        {
            // Only values of 1 or more are accepted, even though the constructor defaults to 0.
            // UpdatePriority(p, 0) returns false.
            if (priority < 1 || Priority == priority)
            {
                return false;
            }
            
            Priority = priority;
            
            return true;
        }
        
        private void UpdateLastModified(string modifiedByUser = null)
        {
            Modified = DateTimeOffset.Now;
            ModifiedBy = modifiedByUser;
        }
    }
}
