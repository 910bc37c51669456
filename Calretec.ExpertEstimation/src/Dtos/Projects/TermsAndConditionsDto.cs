/*
 * Terms and conditions text paired with an integer version, serialized as protobuf fields 1 and 2
 * and as DataContract members.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class TermsAndConditionsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int Version { get; set; }


        [ProtoMember(2)]
        [DataMember]
        public string TermsAndConditions { get; set; }
    }
}
