/*
 * Reply holding a UserPrivilegeResultsDto for a container node query. It also carries the error
 * and info message lists overridden from ResponseBase at tags 1000 and 1001.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class GetAllUserPrivilegesByContainerNodeIdResponse : ResponseBase
    {
        /// <summary>
        /// There is no initializer here, so this stays null until assigned, unlike the two message
        /// lists below.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UserPrivilegeResultsDto UserPrivilegeResults { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
