/*
 * Carries the caller's choices for the code-set resources report. There is one flag per resource
 * kind, plus a title for the other-resources group.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeSetResourcesReportOptionsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public bool ShowOtherResources { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public bool ShowSubcontractResources { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public bool ShowPlantResources { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public bool ShowMaterialResources { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public bool ShowLabourResources { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public string OtherResourceTypeTitle { get; set; }

        /// <summary>
        /// Computed from the five Show flags and never serialized: ProtoIgnore drops it from
        /// protobuf, and having no DataMember drops it from DataContract. With all five flags false
        /// it is false; with only ShowPlantResources true it is true.
        /// </summary>
        [ProtoIgnore]
        public bool ShowAtLeastOneResourceType =>
            ShowLabourResources || ShowMaterialResources || ShowPlantResources ||
            ShowSubcontractResources || ShowOtherResources;
    }
}
