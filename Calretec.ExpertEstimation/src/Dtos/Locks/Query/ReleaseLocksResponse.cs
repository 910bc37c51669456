using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Locks.Query
{
    /// <summary>
    /// Response for the ReleaseLocks query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReleaseLocksResponse : ResponseBase
    {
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
