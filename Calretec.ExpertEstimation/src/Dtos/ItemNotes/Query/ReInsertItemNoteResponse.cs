/*
 * Returns the id of a re-inserted item note, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    [ProtoContract]
    [DataContract]
    public class ReInsertItemNoteResponse : ResponseBase
    {
        /// <summary>
        /// A Guid that defaults to all zeros when it is never set.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public Guid ItemNoteId { get; set; }
        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
