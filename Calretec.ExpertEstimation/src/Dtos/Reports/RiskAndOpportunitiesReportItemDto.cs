/*
 * Holds one numbered row of the risk and opportunities report: a comment, a nullable amount for
 * each resource category, a likelihood percentage and a total.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class RiskAndOpportunitiesReportItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; } = 0;

        [DataMember]
        [ProtoMember(2)]
        public string Comment { get; set; } = null;

        /// <summary>
        /// Every amount and the total default to null, so a row can leave a column blank instead of
        /// showing 0. Total is a stored value and is not computed from the amounts here.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal? Labour { get; set; } = null;

        [DataMember]
        [ProtoMember(4)]
        public decimal? Plant { get; set; } = null;

        [DataMember]
        [ProtoMember(5)]
        public decimal? Material { get; set; } = null;

        [DataMember]
        [ProtoMember(6)]
        public decimal? Subcontract { get; set; } = null;

        [DataMember]
        [ProtoMember(7)]
        public decimal? Other { get; set; } = null;

        [DataMember]
        [ProtoMember(8)]
        public decimal? PercentageLikely { get; set; } = null;

        [DataMember]
        [ProtoMember(9)]
        public decimal? Total { get; set; } = null;
    }
}
