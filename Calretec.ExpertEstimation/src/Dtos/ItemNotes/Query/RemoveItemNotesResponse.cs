/*
 * Returns a bool result for removing item notes, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    [ProtoContract]
    [DataContract]
    public class RemoveItemNotesResponse : ResponseBase
    {
        /// <summary>
        /// Defaults to false when it is never set, which is the same value the flag takes when it
        /// is set to false.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public bool RemoveItemNotes { get; set; }

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
