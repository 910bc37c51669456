/*
 * Figures for one subcontractor on one analysed comparison line: the quoted rate and factored
 * quoted total, the two cost estimate totals, the applied rate and total, and the subcontractor
 * the rate was taken from.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorAnalysisDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorId { get; set; }

        /// <summary>
        /// The quote-based fields and SubcontractorRate are nullable and may be absent, whereas
        /// both estimate totals and Total always hold a value, defaulting to zero.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal? QuotedRate { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? QuotedTotalFactored { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal IndependentCostEstimateTotal { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal CostEstimateTotal { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? SubcontractorRate { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal Total { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public Guid RateSourceSubcontractorId { get; set; }
    }
}
