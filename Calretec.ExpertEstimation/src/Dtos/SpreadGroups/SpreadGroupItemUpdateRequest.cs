/*
 * A spread group plus Fields. Its tag 1 lives in the subtype's own protobuf message, apart from
 * the base Id.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups
{
    [ProtoContract]
    [DataContract]
    public class SpreadGroupItemUpdateRequest : SpreadGroupDto
    {
        [ProtoMember(1)]
        [DataMember]
        public SpreadGroupFields Fields { get; set; }
    }
}
