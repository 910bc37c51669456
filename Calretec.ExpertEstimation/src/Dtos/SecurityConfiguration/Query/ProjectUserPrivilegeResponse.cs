/*
 * Returns the privileges a project user holds as a list of PrivilegeDto, next to the error and
 * info message lists from ResponseBase.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class ProjectUserPrivilegeResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public List<PrivilegeDto> UserPrivileges { get; set; } = new List<PrivilegeDto>();

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from payload tags starting at 1, so new
        /// payload members can take low numbers.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
