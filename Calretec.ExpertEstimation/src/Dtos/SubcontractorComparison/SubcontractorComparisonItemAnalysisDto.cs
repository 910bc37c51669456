/*
 * One analysed line of a subcontractor comparison: its line number, item number, description,
 * quantity and unit, plus each subcontractor's figures for that line.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonItemAnalysisDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// Quantity is nullable, so a line may carry no quantity. SubcontractorResults defaults to
        /// an empty array.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? Quantity { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public SubcontractorAnalysisDto[] SubcontractorResults { get; set; } = Array.Empty<SubcontractorAnalysisDto>();
    }
}
