/*
 * Returns a list of item notes, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    [ProtoContract]
    [DataContract]
    public class GetItemNotesResponse : ResponseBase
    {
        /// <summary>
        /// Starts as an empty list, so a query that finds no notes returns zero entries instead of
        /// null.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public List<ItemNoteDto> ItemNotes { get; set; } = new List<ItemNoteDto>();

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
