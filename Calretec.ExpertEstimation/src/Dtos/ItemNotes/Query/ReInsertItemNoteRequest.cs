using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to re-insert an item note.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReInsertItemNoteRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Model details of the item note to be re-inserted.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ReInsertItemNoteDto ReInsertItemNote { get; set; }
    }
}
