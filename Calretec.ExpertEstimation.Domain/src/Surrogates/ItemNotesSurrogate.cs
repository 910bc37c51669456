/*
 * Converts the ItemNotes aggregate, a project's list of notes plus a version number, to and from a
 * protobuf-net contract. Each note goes through ItemNoteSurrogate's conversions. Null maps to
 * null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
  [ProtoContract]
    public class ItemNotesSurrogate
  {
        /// <summary>
        /// Starts Notes as an empty list, so a deserialized message with no notes gives an empty
        /// list rather than null.
        /// </summary>
        public ItemNotesSurrogate()
        {
            this.Notes = new List<ItemNoteSurrogate>();
        }

        public ItemNotesSurrogate(Guid projectId, List<ItemNoteSurrogate> notes, int version)
      {
          this.ProjectId = projectId;
          this.Notes = notes;
          this.Version = version;
      }

        /// <summary>
        /// Filled from the aggregate's Id, so the aggregate identifier is stored under the name
        /// ProjectId.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<ItemNoteSurrogate> Notes { get; }

        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Each element is cast to ItemNote and then to ItemNoteSurrogate, because only one
        /// user-defined conversion can run per cast. The result is a new list in the same order.
        /// </summary>
        public static implicit operator ItemNotesSurrogate(ItemNotes value)
        {
            return value == null
                ? (ItemNotesSurrogate)null
                : new ItemNotesSurrogate(value.Id, value.Notes.Select(i => (ItemNoteSurrogate)(ItemNote)i).ToList(), value.Version);
        }

        /// <summary>
        /// Version is set through an initializer because the ItemNotes constructor takes only the
        /// project id and notes. If it were left out, a reloaded aggregate would not carry its
        /// stored version.
        /// </summary>
        public static implicit operator ItemNotes(ItemNotesSurrogate value)
        {
            return value == null
                ? (ItemNotes) null
                : new ItemNotes(value.ProjectId, value.Notes.Select(i => (ItemNote) i).ToList()){ Version = value.Version };
        }
  }

}
