using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to remove a list of item notes.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveItemNotesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// List of notes to be removed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> NoteIds { get; set; } = new List<Guid>();
    }
}
