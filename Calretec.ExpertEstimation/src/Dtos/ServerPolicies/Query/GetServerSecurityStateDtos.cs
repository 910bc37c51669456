/*
 * Declares the empty request for reading the server policies and its response. The response
 * returns one ServerPoliciesConfigurationDto alongside the inherited error and info message lists.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ServerPolicies.Query
{
    [ProtoContract]
    [DataContract]
    public class GetServerPolicyConfigurationRequest : IRequest, IRequestResponse
    {
    }
    [ProtoContract]
    [DataContract]
    public class GetServerPolicyConfigurationResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it stays null until a handler sets it; once created, its own
        /// constructor supplies an empty units configuration.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ServerPoliciesConfigurationDto ServerPoliciesConfiguration { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
