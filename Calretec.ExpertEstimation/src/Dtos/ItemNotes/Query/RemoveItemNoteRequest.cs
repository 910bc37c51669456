using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to remove a single note.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveItemNoteRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Item note to be removed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid NoteIdToRemove { get; set; }
    }
}
