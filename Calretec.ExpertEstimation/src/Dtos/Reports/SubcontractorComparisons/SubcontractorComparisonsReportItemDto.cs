/*
 * Summarises one subcontractor comparison for the summary report: identity, name and description,
 * the selected subcontractor's name, optional component totals and overall total, rank, percentage
 * difference and status text.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonsReportItemDto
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
        public string SelectedSubcontractorName { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? QuotedTotal { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? SelfPerformingTotal { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal? IndependentCostEstimateTotal { get; set; }

        /// <summary>
        /// Total is nullable here, unlike the non-nullable Total on the detailed subcontractor DTO,
        /// so a comparison summary can carry no total at all.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal? Total { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public int Rank { get; set; }
        
        /// <summary>
        /// PercentDifference is not nullable and reads as zero when unset.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public decimal PercentDifference { get; set; }
        
        [DataMember]
        [ProtoMember(11)]
        public string Status { get; set; }
    }
}
