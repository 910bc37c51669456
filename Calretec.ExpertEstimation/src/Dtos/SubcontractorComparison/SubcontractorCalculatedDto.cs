/*
 * Immutable calculation result for one subcontractor in a comparison: overall totals, rank,
 * percentage difference and one SubcontractorItemCalculatedDto per item. Values are set once
 * through the public constructor and exposed through private setters. Protobuf-net instead builds
 * instances with the private constructor and writes the properties directly.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorCalculatedDto
    {
        /// <summary>
        /// This constructor exists for protobuf-net; all other code must use the public
        /// constructor.
        /// </summary>
        private SubcontractorCalculatedDto() // ProtoBuf needs this
        { }

        /// <summary>
        /// Each argument maps onto one property. The item array is stored as given rather than
        /// copied, so passing null leaves ItemResults null instead of the empty default.
        /// </summary>
        public SubcontractorCalculatedDto(Guid id, decimal total, decimal? quotedTotal, decimal? selfPerformingTotal, decimal? independentCostEstimateTotal, decimal? independentCostEstimateAllocatedTotal, decimal? percentageDifference, int? rank, SubcontractorItemCalculatedDto[] itemsResults)
        {
            Id = id;
            Total = total;
            QuotedTotal = quotedTotal;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            PercentageDifference = percentageDifference;
            Rank = rank;
            ItemResults = itemsResults;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal Total { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? SelfPerformingTotal { get; private set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? IndependentCostEstimateTotal { get; private set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? PercentageDifference { get; private set; }

        [DataMember]
        [ProtoMember(7)]
        public int? Rank { get; private set; }

        /// <summary>
        /// QuotedTotal is the third constructor argument but carries protobuf tag 8. The tags, not
        /// the argument order, fix the wire layout.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal? QuotedTotal { get; private set; }

        [DataMember]
        [ProtoMember(9, OverwriteList = true)]
        public SubcontractorItemCalculatedDto[] ItemResults { get; private set; } = Array.Empty<SubcontractorItemCalculatedDto>();

    }
}
