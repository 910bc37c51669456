/*
 * Response returning a list of ProjectPolicyDto entries from the ProjectPolicies namespace, plus
 * error and info messages.
 */
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectPoliciesResponse : ResponseBase
    {
        /// <summary>
        /// Defaults to an empty list, so a response constructed with no policies can be enumerated
        /// without a null check.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectPolicyDto> ProjectPolicies { get; set; } = new List<ProjectPolicyDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
