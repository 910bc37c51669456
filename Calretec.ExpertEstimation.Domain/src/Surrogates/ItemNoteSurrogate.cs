/*
 * Moves an ItemNote to and from a protobuf-net contract. Created and Modified are held as
 * date-time-offset surrogates, because the note's timestamps go through those types on the way to
 * the wire. Null converts to null both ways.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
  /// <summary>
  /// The ProtoMember numbers fix the wire layout, and stored notes depend on them staying stable.
  /// </summary>
  [ProtoContract]
    public class ItemNoteSurrogate
  {
        public ItemNoteSurrogate()
        {
        }

        /// <summary>
        /// Created and Modified arrive as surrogate types. When the outbound operator passes the
        /// note's timestamps here, they are converted implicitly.
        /// </summary>
        public ItemNoteSurrogate(Guid id, string title, string content, int priority, DateTimeOffsetSurrogate created, string createdBy, NullableDateTimeOffsetSurrogate modified, string modifiedBy)
        {
            this.Id = id;
            this.Title = title;
            this.Content = content;
            this.Priority = priority;
            this.Created = created;
            this.CreatedBy = createdBy;
            this.Modified = modified;
            this.ModifiedBy = modifiedBy;
        }

        [ProtoMember(1)]
        public Guid Id { get; }
        
        [ProtoMember(2)]
        public string Title { get; }

        [ProtoMember(3)]
        public string Content { get; }

        [ProtoMember(4)]
        public int Priority { get; }

        [ProtoMember(5)]
        public DateTimeOffsetSurrogate Created { get; }

        [ProtoMember(6)]
        public string CreatedBy { get; }

        /// <summary>
        /// Uses the nullable surrogate, so a note that was never modified round-trips without a
        /// value here.
        /// </summary>
        [ProtoMember(7)]
        public NullableDateTimeOffsetSurrogate Modified { get; }

        [ProtoMember(8)]
        public string ModifiedBy { get; }

        public static implicit operator ItemNoteSurrogate(ItemNote value)
        {
            return value == null
                ? (ItemNoteSurrogate)null
                : new ItemNoteSurrogate(value.Id, value.Title, value.Content, value.Priority, value.Created, value.CreatedBy, value.Modified, value.ModifiedBy);
        }

        /// <summary>
        /// The ItemNote constructor takes no identifier. The Id is therefore set through an object
        /// initializer after construction, which is what keeps a note's identity through a round
        /// trip.
        /// </summary>
        public static implicit operator ItemNote(ItemNoteSurrogate value)
        {
            return value == null
                ? (ItemNote) null
                : new ItemNote(value.Title, value.Content, value.Priority, value.Created, value.CreatedBy, value.Modified, value.ModifiedBy){ Id = value.Id };
        }
  }

}
