/*
 * Holds one subcontractor's result for a single cost schedule item: quoted rate and factored
 * total, independent estimate share and total, the computed total and effective factor, comments,
 * the breakdown lines, resource state, and quantities with optional overrides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonSubcontractorDetailsReportItemResultsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid CostScheduleItemId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? QuotedRate { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? QuotedTotalFactored { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? IndependentCostEstimatePercentage { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? IndependentCostEstimateTotal { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? QuotedTotalIncludingIndependentValue { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal? CostEstimateValue { get; set; }
        
        [DataMember]
        [ProtoMember(8)]
        public decimal Total { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public Guid RateSourceSubcontractorId { get; set; }

        /// <summary>
        /// Tags are declared out of order, with 10 further down on CostEstimateItems. Only the
        /// numbers matter on the wire, so keep each one unique when adding members.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public CostEstimateCalculationMode CostEstimateMode { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public decimal EffectiveFactor { get; set; }
        
        [DataMember]
        [ProtoMember(13)]
        public string Comments { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace this list when reading, instead of appending to
        /// the one the initializer created.
        /// </summary>
        [DataMember]
        [ProtoMember(10, OverwriteList = true)]
        public List<CostEstimateLineReportDto> CostEstimateItems { get; set; } =
            new List<CostEstimateLineReportDto>();

        [DataMember]
        [ProtoMember(14)]
        public BaseResourceState ResourceState { get; set; }

        [DataMember]
        [ProtoMember(15)]
        public decimal Quantity { get; set; }

        [DataMember]
        [ProtoMember(16)]
        public decimal? EstimatedQuantity { get; set; }

        /// <summary>
        /// The override quantities are nullable alongside the required Quantity, so an unset
        /// override can be told apart from an override of zero.
        /// </summary>
        [DataMember]
        [ProtoMember(17)]
        public decimal? OverrideQuantity { get; set; }

        [DataMember]
        [ProtoMember(18)]
        public decimal? OverrideEstimatedQuantity { get; set; }
    }
}
