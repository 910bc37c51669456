/*
 * Flat per-quote summary row for a quotation comparison. It holds identity, quoter, name and
 * notes, selection flags, rank, totals, difference and factor figures, and a status string, and is
 * serialized only through protobuf-net.
 */
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonDetailsDto
    {
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public Guid QuotationComparisonId { get; set; }

        [ProtoMember(3)]
        public Guid QuoterId { get; set; }

        [ProtoMember(4)]
        public string Name { get; set; }

        [ProtoMember(5)]
        public string Notes { get; set; }

        [ProtoMember(6)]
        public bool SelectedQuote { get; set; }

        [ProtoMember(7)]
        public bool SelectedQuoteConfirmed { get; set; }

        /// <summary>
        /// Stored as given; nothing here enforces uniqueness or a starting value.
        /// </summary>
        [ProtoMember(8)]
        public int Rank { get; set; }

        [ProtoMember(9)]
        public decimal Total { get; set; }

        [ProtoMember(10)]
        public decimal PercentDifference { get; set; }

        [ProtoMember(11)]
        public decimal QuoterFactor { get; set; }

        [ProtoMember(12)]
        public decimal CalculatedTotal { get; set; }

        [ProtoMember(13)]
        public decimal IndependentCostEstimateValue { get; set; }

        /// <summary>
        /// Status is free text rather than an enum, so its values are not checked here.
        /// </summary>
        [ProtoMember(14)]
        public string Status { get; set; }
    }
}
