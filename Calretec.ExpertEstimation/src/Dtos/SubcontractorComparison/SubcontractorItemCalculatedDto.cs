/*
 * Immutable per-item calculation result for one subcontractor. It holds the effective factor,
 * factored rate, factored quoted total, allocated independent estimate, cost estimate total, rate
 * and item total. Instances come from the From factory, which flattens an
 * ISubcontractorItemCalculationResult, and are collected into
 * SubcontractorCalculatedDto.ItemResults.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemCalculatedDto
    {
        /// <summary>
        /// This parameterless constructor is for protobuf-net, which then fills the private
        /// setters.
        /// </summary>
        private SubcontractorItemCalculatedDto()
        { }

        /// <summary>
        /// Argument order differs from tag order: CostEstimateTotal is the sixth argument but
        /// protobuf tag 2. Match arguments by name when changing either one.
        /// </summary>
        public SubcontractorItemCalculatedDto(Guid id, decimal effectiveFactor, decimal? factoredRate, decimal? quotedTotalFactored, decimal? independentCostEstimateAllocatedTotal, decimal costEstimateTotal, decimal rate, decimal total)
        {
            Id = id;
            EffectiveFactor = effectiveFactor;
            FactoredRate = factoredRate;
            QuotedTotalFactored = quotedTotalFactored;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            CostEstimateTotal = costEstimateTotal;
            Rate = rate;
            Total = total;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal CostEstimateTotal { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal EffectiveFactor { get; private set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? FactoredRate { get; private set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? QuotedTotalFactored { get; private set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal Rate { get; private set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal Total { get; private set; }

        /// <summary>
        /// CostEstimateTotal is read from the nested CostEstimateCalculationResult.Total rather
        /// than from a top-level member. If that nested result is null, this call throws.
        /// </summary>
        public static SubcontractorItemCalculatedDto From(ISubcontractorItemCalculationResult result)
        {
            return new SubcontractorItemCalculatedDto(
               result.Id,
               result.EffectiveFactor,
               result.FactoredRate,
               result.QuotedTotalFactored,
               result.IndependentCostEstimateAllocatedTotal,
               result.CostEstimateCalculationResult.Total,
               result.Rate,
               result.Total
            );
        }
    }
}
