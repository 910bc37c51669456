using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes
{
    /// <summary>
    /// Dto representing a ItemNote. Can be used to create a ItemNote or return
    /// the results from a query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ItemNoteDto
    {
        /// <summary>
        /// Primary Key of the ItemNote.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Title of the note.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Content of the note.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Priority of the note
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int Priority { get; set; }

        /// <summary>
        /// When the note was created
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public DateTimeOffset Created { get; set; }

        /// <summary>
        /// The user that created this note
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// When the note was last modified
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public DateTimeOffset? Modified { get; set; }

        /// <summary>
        /// The user that last modified this note
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public string ModifiedBy { get; set; }
    }
}
