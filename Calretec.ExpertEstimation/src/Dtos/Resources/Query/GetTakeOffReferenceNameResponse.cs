/*
 * Response listing take-off reference names as plain strings, with the ResponseBase message lists
 * overridden here.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetTakeOffReferenceNameResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty. Received names are added to it because no OverwriteList is set.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<string> TakeOffReferenceNames { get; set; } = new List<string>();

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from payload tag 1.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
