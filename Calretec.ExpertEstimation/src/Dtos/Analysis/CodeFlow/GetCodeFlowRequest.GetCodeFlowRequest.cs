/*
 * Request for code flow data whose only payload is the configuration DTO. Its two interfaces mark
 * it as a request type.
 */
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow
{
    [ProtoContract]
    [DataContract]
    public class GetCodeFlowRequest
        : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public CodeFlowConfigurationDto ConfigurationDto { get; set; }
    }
}
