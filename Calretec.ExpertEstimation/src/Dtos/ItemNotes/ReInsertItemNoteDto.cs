using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes
{
    /// <summary>
    /// Model that represents a note that needs to be reinserted.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReInsertItemNoteDto
    {
        /// <summary>
        /// Title of the note
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Content of the note
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Priority of the note.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public int Priority { get; set; }

        /// <summary>
        /// When the note was created.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public DateTimeOffset Created { get; set; }

        /// <summary>
        /// The user that created the note
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// When the note was last modified
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public DateTimeOffset? Modified { get; set; }

        /// <summary>
        /// The user that last modified the note
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public string ModifiedBy { get; set; }
    }
}
