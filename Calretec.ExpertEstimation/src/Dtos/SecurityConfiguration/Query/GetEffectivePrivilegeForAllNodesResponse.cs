/*
 * Reply holding a PrivilegeTypeResultsDto for an all-nodes privilege query. It also carries the
 * error and info message lists from ResponseBase at tags 1000 and 1001.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class GetEffectivePrivilegeForAllNodesResponse : ResponseBase
    {
        /// <summary>
        /// There is no initializer, so the result object stays null until something assigns it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public PrivilegeTypeResultsDto PrivilegeTypeResults { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
