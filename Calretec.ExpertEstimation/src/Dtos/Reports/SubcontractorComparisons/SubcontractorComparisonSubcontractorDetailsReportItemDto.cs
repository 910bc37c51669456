/*
 * Describes one item row in a comparison of the subcontractor details report, keyed by item,
 * resource and comparison Guids, with line position, number, description and quantities.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonSubcontractorDetailsReportItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ItemId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid ResourceId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid ComparisonId { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string Description { get; set; }

        /// <summary>
        /// Quantity is required and defaults to zero, whereas EstimatedQuantity is nullable and can
        /// be left with no value.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public decimal Quantity { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? EstimatedQuantity { get; set; }
    }
}
