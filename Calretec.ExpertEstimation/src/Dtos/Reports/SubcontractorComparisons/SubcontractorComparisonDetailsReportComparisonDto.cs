/*
 * Describes one comparison in the detailed comparison report: its identity, name, description,
 * status text and the competing subcontractors.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonDetailsReportComparisonDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Status { get; set; }

        /// <summary>
        /// Starts as a shared empty array, so a newly constructed instance has no subcontractors
        /// instead of null; assign a new array rather than trying to add to this one.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public SubcontractorComparisonDetailsReportSubcontractorDto[] Subcontractors { get; set; } = Array.Empty<SubcontractorComparisonDetailsReportSubcontractorDto>();
    }
}
