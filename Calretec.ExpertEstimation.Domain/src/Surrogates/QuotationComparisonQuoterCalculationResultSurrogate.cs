/*
 * Maps one quoter's calculated comparison figures, a nested cost estimate result and the per-line
 * results between the domain entity and a protobuf-net contract. Both operators pass the same
 * eight values in the same positional order. QuoteTotal, PercentDifference and CalculatedTotal are
 * all decimals, so the compiler would not catch two of them swapped. Nested values travel through
 * their own surrogate conversions, and null in either direction yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonQuoterCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public decimal QuoteTotal { get; }

        [ProtoMember(3)]
        public decimal PercentDifference { get; }

        [ProtoMember(4)]
        public int Rank { get; }

        [ProtoMember(5)]
        public decimal CalculatedTotal { get; }

        [ProtoMember(6)]
        public CostEstimateCalculationResultSurrogate CostEstimateCalculationResult { get; }

        [ProtoMember(7)]
        public List<QuoteLineCalculationResultSurrogate> QuoteLineCalculationResults { get; }

        [ProtoMember(8)]
        public string Status { get; }

        /// <summary>
        /// Pre-creates only the line list. The cost estimate result and Status stay null.
        /// </summary>
        public QuotationComparisonQuoterCalculationResultSurrogate()
        {
            QuoteLineCalculationResults = new List<QuoteLineCalculationResultSurrogate>();
        }

        public QuotationComparisonQuoterCalculationResultSurrogate(Guid id, decimal quoteTotal, decimal percentDifference, int rank,
            decimal calculatedTotal, CostEstimateCalculationResultSurrogate costEstimateCalculationResult,
            List<QuoteLineCalculationResultSurrogate> quoteLineCalculationResults, string status)
        {
            Id = id;
            QuoteTotal = quoteTotal;
            PercentDifference = percentDifference;
            Rank = rank;
            CalculatedTotal = calculatedTotal;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            QuoteLineCalculationResults = quoteLineCalculationResults;
            Status = status;
        }

        public static implicit operator QuotationComparisonQuoterCalculationResultSurrogate(QuotationComparisonQuoterCalculationResult value)
        {
            // The cost estimate result is cast to the concrete CostEstimateCalculationResult. The
            // constructor's CostEstimateCalculationResultSurrogate parameter then takes it through
            // a conversion to the surrogate type, which must exist for this to compile. Each line
            // result is cast from its interface to QuoteLineCalculationResult before its own
            // conversion, so any other implementation throws InvalidCastException.
            return value == null ? null : new QuotationComparisonQuoterCalculationResultSurrogate(
                value.Id,
                value.QuoteTotal,
                value.PercentDifference,
                value.Rank,
                value.CalculatedTotal,
                (CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                value.QuoteLineCalculationResults.Select(i => (QuoteLineCalculationResultSurrogate)(QuoteLineCalculationResult)i).ToList(),
                value.Status);
        }

        public static implicit operator QuotationComparisonQuoterCalculationResult(QuotationComparisonQuoterCalculationResultSurrogate value)
        {
            // Missing line results become an empty list typed by IQuoteLineCalculationResult. The
            // cast on the cost estimate surrogate goes through a user-defined conversion to
            // CostEstimateCalculationResult.
            return value == null ? null : new QuotationComparisonQuoterCalculationResult(
                value.Id,
                value.QuoteTotal,
                value.PercentDifference,
                value.Rank,
                value.CalculatedTotal,
                (CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                (value.QuoteLineCalculationResults ?? new List<QuoteLineCalculationResultSurrogate>())
                    .Select<QuoteLineCalculationResultSurrogate, IQuoteLineCalculationResult>(i => (QuoteLineCalculationResult)i)
                    .ToList(),
                value.Status);
        }
    }
}
