/*
 * Holds project-wide resource settings under protobuf tags 1 to 4. These are a sell rate mode, a
 * title for other resource types, an uppercase-name switch and a version number.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectResourcePropertiesDto
    {
        [ProtoMember(1)]
        [DataMember]
        public CalculateResourceSellRateMode CalculateResourceSellRateType { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string OtherResourceTypeTitle { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool EnforceUppercaseResourceNames { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int Version { get; set; }
    }
}
