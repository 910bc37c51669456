using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Response that holds the item note that was removed.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveItemNoteResponse : ResponseBase
    {
        /// <summary>
        /// The ItemNote that was removed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ItemNoteDto ItemNote { get; set; }

        /// <summary>
        /// List of error messages that occurred during the request. These are messages that
        /// is presented to the user as to why the request failed.
        /// 
        /// May be null if the query returned without errors.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of info messages that were produced by the request.
        /// 
        /// May be null if no info messages were produced.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
