using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to update the title of a note.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateItemNoteTitleRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Note to update
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid NoteId { get; set; }

        /// <summary>
        /// Title to update with.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Title { get; set; }
    }
}
