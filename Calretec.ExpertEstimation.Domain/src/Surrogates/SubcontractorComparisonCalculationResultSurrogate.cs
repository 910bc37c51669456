/*
 * Maps one subcontractor comparison's overall result between the domain entity and a protobuf-net
 * contract: the per-subcontractor results, several totals, rank, percent difference, item count
 * and the selected subcontractor. Every value is a constructor argument on both sides, so no
 * initializer is needed, and both operators pass all ten values in one order. Per-subcontractor
 * results go through SubcontractorCalculationResultSurrogate's operators. Null converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorComparisonCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<SubcontractorCalculationResultSurrogate> Results { get; }

        /// <summary>
        /// The three partial totals are nullable while Total is not. A null total is carried as
        /// null, not as zero.
        /// </summary>
        [ProtoMember(3)]
        public decimal? QuotedTotal { get; }

        [ProtoMember(4)]
        public decimal? SelfPerformingTotal { get; }

        [ProtoMember(5)]
        public decimal? IndependentCostEstimateTotal { get; }

        [ProtoMember(6)]
        public decimal Total { get; }

        [ProtoMember(7)]
        public int? Rank { get; }

        [ProtoMember(8)]
        public decimal? PercentDifference { get; }

        [ProtoMember(9)]
        public int NoOfSubcontractorItems { get; }

        /// <summary>
        /// This is a plain Guid copied in both directions. Nothing here ties it to an entry in
        /// Results.
        /// </summary>
        [ProtoMember(10)]
        public Guid SelectedSubcontractorId { get; }

        public SubcontractorComparisonCalculationResultSurrogate()
        {
            Results = new List<SubcontractorCalculationResultSurrogate>();
        }

        /// <summary>
        /// The three nullable decimal totals sit next to each other, so passing them in a different
        /// order still compiles. Both operators must match this sequence.
        /// </summary>
        public SubcontractorComparisonCalculationResultSurrogate(Guid id, List<SubcontractorCalculationResultSurrogate> results,
            decimal? quotedTotal, decimal? selfPerformingTotal, decimal? independentCostEstimateTotal, decimal total, int? rank,
            decimal? percentDifference, int noOfSubcontractorItems, Guid selectedSubcontractorId)
        {
            Id = id;
            Results = results;
            QuotedTotal = quotedTotal;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            Total = total;
            Rank = rank;
            PercentDifference = percentDifference;
            NoOfSubcontractorItems = noOfSubcontractorItems;
            SelectedSubcontractorId = selectedSubcontractorId;
        }

        public static implicit operator SubcontractorComparisonCalculationResultSurrogate(SubcontractorComparisonCalculationResult value)
        {
            // Each result is cast to SubcontractorCalculationResult and then converted by that
            // surrogate's operator, which also carries its rank and percentage difference.
            return value == null ? null : new SubcontractorComparisonCalculationResultSurrogate(
                value.Id,
                value.Results.Select(i => (SubcontractorCalculationResultSurrogate)(SubcontractorCalculationResult)i).ToList(),
                value.QuotedTotal,
                value.SelfPerformingTotal,
                value.IndependentCostEstimateTotal,
                value.Total,
                value.Rank,
                value.PercentDifference,
                value.NoOfSubcontractorItems,
                value.SelectedSubcontractorId);
        }

        public static implicit operator SubcontractorComparisonCalculationResult(SubcontractorComparisonCalculationResultSurrogate value)
        {
            // A null Results list becomes an empty list typed by ISubcontractorCalculationResult.
            // All other values are passed positionally.
            return value == null ? null : new SubcontractorComparisonCalculationResult(
                value.Id,
                (value.Results ?? new List<SubcontractorCalculationResultSurrogate>())
                    .Select<SubcontractorCalculationResultSurrogate, ISubcontractorCalculationResult>(i => (SubcontractorCalculationResult)i)
                    .ToList(),
                value.QuotedTotal,
                value.SelfPerformingTotal,
                value.IndependentCostEstimateTotal,
                value.Total,
                value.Rank,
                value.PercentDifference,
                value.NoOfSubcontractorItems,
                value.SelectedSubcontractorId);
        }
    }
}
