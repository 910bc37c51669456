using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to update a note's content.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateItemNoteContentRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Note to update
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid NoteId { get; set; }

        /// <summary>
        /// Content to update with.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Content { get; set; }
    }
}
