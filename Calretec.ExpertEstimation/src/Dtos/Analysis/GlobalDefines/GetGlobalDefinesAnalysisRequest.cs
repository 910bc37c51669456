/*
 * Carries one global define name as an IRequest message, serializable by both protobuf-net and
 * DataContract serializers.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GetGlobalDefinesAnalysisRequest : IRequest
    {
        /// <summary>
        /// Tag 1 fixes the protobuf wire field, so renumbering it breaks reading previously
        /// serialized requests.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string GlobalDefineName { get; set; }
    }
}
