/*
 * Holds a project's highlight settings as two on/off switches and four colours. Each colour is a
 * SerializableColor so it can go through protobuf-net and data contract serialization.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectFormattingPropertiesDto
    {
        /// <summary>
        /// Tags 1 to 6 identify these fields on the wire, so renumbering one stops older protobuf
        /// data from being read into it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool AutomaticScheduleHighlight { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public SerializableColor ParentHighlight { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public SerializableColor ChildHighlight { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public SerializableColor SumHighlight { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public bool AutomaticCostEstimateHighlight { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public SerializableColor CostEstimateFormulaHighlight { get; set; }
    }
}
