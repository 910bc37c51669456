/*
 * Declares the two parameterless requests for the server security state and a project user's
 * privileges. Also declares the response that reports whether security is enabled and which Entra
 * client Id applies. The response overrides ResponseBase's message lists to give them protobuf
 * tags.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class GetServerSecurityStateRequest : IRequest, IRequestResponse
    {
    }
    [ProtoContract]
    [DataContract]
    public class GetProjectUserPrivilegesRequest : IRequest, IRequestResponse
    {
    }


    [ProtoContract]
    [DataContract]
    public class GetServerSecurityStateResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public bool SecurityEnabled { get; set; }

        /// <summary>
        /// Tags identify fields on the wire, so this 1002 must stay fixed and distinct from the
        /// 1000 and 1001 used by the message lists.
        /// </summary>
        [ProtoMember(1002)]
        [DataMember]
        public string EntraClientId { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
