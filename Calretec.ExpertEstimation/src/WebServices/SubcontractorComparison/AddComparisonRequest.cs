/*
 * Carries a new comparison to be added, serialized by both protobuf-net and the data contract
 * serializer.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class AddComparisonRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public SubcontractorComparisonDto NewComparison { get; set; }
    }
}
