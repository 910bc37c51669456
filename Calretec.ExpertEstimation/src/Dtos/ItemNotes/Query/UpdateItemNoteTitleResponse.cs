/*
 * Result of updating an item note's title. It carries only error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    [ProtoContract]
    [DataContract]
    public class UpdateItemNoteTitleResponse : ResponseBase
    {
        /// <summary>
        /// With no payload, the two message lists are the only way this response reports anything.
        /// </summary>
        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
