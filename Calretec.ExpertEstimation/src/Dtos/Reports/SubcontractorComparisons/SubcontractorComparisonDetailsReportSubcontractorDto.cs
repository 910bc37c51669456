/*
 * Holds one subcontractor's line within a comparison of the detailed report: selection and rank,
 * free-text notes and status, three optional component totals, and the resolved total with its
 * percentage difference and factor, plus an exclusion flag.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonDetailsReportSubcontractorDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool IsSelected { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int Rank { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public string Notes { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public string Status { get; set; }

        /// <summary>
        /// The three component totals are nullable, while Total, PercentDifference and Factor are
        /// not, so those always carry a number and default to zero when unset.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public decimal? QuotedTotal { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? SelfPerformingTotal { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal? IndependentCostEstimateTotal { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public decimal Total { get; set; }

        [DataMember]
        [ProtoMember(11)]
        public decimal PercentDifference { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public decimal Factor { get; set; }

        [DataMember]
        [ProtoMember(13)]
        public bool IsExcluded { get; set; }
    }
}
