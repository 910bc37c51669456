/*
 * Carries code-flow results as a list plus a boolean flag, and can be serialized by both
 * protobuf-net and the data-contract serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow
{
    [ProtoContract]
    [DataContract]
    public class CodeFlowDto
    {
        /// <summary>
        /// This property has protobuf tag 2 although it is declared first. The tag numbers, not
        /// declaration order, fix the wire layout, so they must stay as they are.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool IsCalculating { get; set; }

        [ProtoMember(1)]
        [DataMember]
        public List<CodeFlowCodeResultDto> Results { get; set; } = new List<CodeFlowCodeResultDto>();
    }
}
