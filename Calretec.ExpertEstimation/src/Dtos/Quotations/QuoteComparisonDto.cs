/*
 * Holds a quotation comparison as three nested protobuf-net messages. One overall result carries
 * the selected quoter's name, status, total and percentage difference, plus a list of per-quoter
 * results. Each quoter result carries its totals, rank and a list of per-line results. Every
 * property has a private setter, so values come only from the public constructors or from
 * deserialization. Each class with a list keeps a private parameterless constructor that
 * protobuf-net can use, and that constructor starts the list empty, so a message with no entries
 * reads back as an empty list rather than null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonResultDto
    {
        /// <summary>
        /// Used by deserialization; the empty list means a comparison with no quoters reads back as
        /// zero entries, not null.
        /// </summary>
        private QuotationComparisonResultDto()
        {
            QuoterResults = new List<QuotationComparisonQuoterResultDto>();
        }

        public QuotationComparisonResultDto(Guid id, string selectedQuoterName, decimal selectedQuoterPercentageDifferent, string selectedQuoterStatus, decimal selectedQuoterTotal, string status, List<QuotationComparisonQuoterResultDto> quoterResults)
        {
            Id = id;
            SelectedQuoterName = selectedQuoterName;
            SelectedQuoterPercentageDifferent = selectedQuoterPercentageDifferent;
            SelectedQuoterStatus = selectedQuoterStatus;
            SelectedQuoterTotal = selectedQuoterTotal;
            Status = status;
            // Copies the caller's list, so later adds or removes on it do not change this result;
            // a null argument makes the List constructor throw ArgumentNullException.
            QuoterResults = new List<QuotationComparisonQuoterResultDto>(quoterResults);
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public string SelectedQuoterName { get; private set; }

        [ProtoMember(3)]
        public decimal SelectedQuoterPercentageDifferent { get; private set; }

        [ProtoMember(4)]
        public string SelectedQuoterStatus { get; private set; }

        [ProtoMember(5)]
        public decimal SelectedQuoterTotal { get; private set; }

        [ProtoMember(6)]
        public string Status { get; private set; }

        /// <summary>
        /// OverwriteList makes protobuf-net assign the decoded list instead of appending to the one
        /// made in the private constructor.
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        public List<QuotationComparisonQuoterResultDto> QuoterResults { get; private set; }
    }

    [ProtoContract]
    public class QuotationComparisonQuoterResultDto
    {
        private QuotationComparisonQuoterResultDto()
        {
            QuoteLineResults = new List<QuotationComparisonQuoteLineResultDto>();
        }

        public QuotationComparisonQuoterResultDto(Guid id, string status, decimal calculatedTotal, decimal percentageDifference, decimal quoteTotal, int rank, decimal independentCostEstimateValue, List<QuotationComparisonQuoteLineResultDto> quoteLineResults)
        {
            Id = id;
            Status = status;
            CalculatedTotal = calculatedTotal;
            PercentageDifference = percentageDifference;
            QuoteTotal = quoteTotal;
            Rank = rank;
            IndependentCostEstimateValue = independentCostEstimateValue;
            // Same copy rule as the outer result: the caller's list is snapshotted and must not be
            // null.
            QuoteLineResults = new List<QuotationComparisonQuoteLineResultDto>(quoteLineResults);
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public string Status { get; private set; }

        [ProtoMember(3)]
        public decimal CalculatedTotal { get; private set; }

        [ProtoMember(4)]
        public decimal PercentageDifference { get; private set; }

        [ProtoMember(5)]
        public decimal QuoteTotal { get; private set; }

        [ProtoMember(6)]
        public int Rank { get; private set; }

        [ProtoMember(7)]
        public decimal IndependentCostEstimateValue { get; private set; }

        [ProtoMember(8, OverwriteList = true)]
        public List<QuotationComparisonQuoteLineResultDto> QuoteLineResults { get; private set; }
    }

    [ProtoContract]
    public class QuotationComparisonQuoteLineResultDto
    {
        /// <summary>
        /// No collections here, so nothing needs initialising before protobuf-net fills the
        /// properties.
        /// </summary>
        private QuotationComparisonQuoteLineResultDto()
        { }

        public QuotationComparisonQuoteLineResultDto(Guid id, decimal total, decimal calculatedAdjustmentRate, decimal? calculatedPercentageAllocated, decimal calculatedRateInBaseCurrency, decimal calculatedRateInResourceCurrency, decimal? factoredQuantity, decimal independentCostEstimateValue, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal)
        {
            Id = id;
            Total = total;
            CalculatedAdjustmentRate = calculatedAdjustmentRate;
            CalculatedPercentageAllocated = calculatedPercentageAllocated;
            CalculatedRateInBaseCurrency = calculatedRateInBaseCurrency;
            CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
            FactoredQuantity = factoredQuantity;
            IndependentCostEstimateValue = independentCostEstimateValue;
            EffectiveFactor = effectiveFactor;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public decimal Total { get; private set; }

        [ProtoMember(3)]
        public decimal CalculatedAdjustmentRate { get; private set; }

        /// <summary>
        /// Nullable, so a line can carry no allocated percentage; protobuf-net writes nothing for a
        /// null value, and it reads back as null.
        /// </summary>
        [ProtoMember(4)]
        public decimal? CalculatedPercentageAllocated { get; private set; }

        /// <summary>
        /// Tag numbers jump from 4 to 6 and from 7 to 9. Tags, not declaration order, identify each
        /// field on the wire, so renumbering any of them stops earlier serialized data from reading
        /// back into the right property.
        /// </summary>
        [ProtoMember(6)]
        public decimal CalculatedRateInBaseCurrency { get; private set; }

        [ProtoMember(7)]
        public decimal CalculatedRateInResourceCurrency { get; private set; }

        [ProtoMember(9)]
        public decimal? FactoredQuantity { get; private set; }

        [ProtoMember(10)]
        public decimal IndependentCostEstimateValue { get; private set; }

        [ProtoMember(11)]
        public decimal EffectiveFactor { get; private set; }

        [ProtoMember(12)]
        public decimal RolledUpRate { get; private set; }

        [ProtoMember(13)]
        public decimal RolledUpTotal { get; private set; }
    }
}
