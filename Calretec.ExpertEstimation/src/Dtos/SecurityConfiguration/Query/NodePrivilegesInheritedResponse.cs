/*
 * Reply holding one bool, NodePrivilegesInherited, with the error and info message lists at tags
 * 1000 and 1001.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class NodePrivilegesInheritedResponse : ResponseBase
    {
        /// <summary>
        /// The single payload field is at tag 1 and defaults to false when unset.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool NodePrivilegesInherited { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
