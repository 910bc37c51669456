using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to create a new note.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddItemNoteRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Request details to create a new note.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public CreateItemNoteRequestDto CreateItemNoteRequest { get; set; }
    }
}
