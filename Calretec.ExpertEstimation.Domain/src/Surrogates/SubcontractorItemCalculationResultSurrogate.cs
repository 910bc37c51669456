/*
 * Carries one subcontractor item's calculation figures as a protobuf-net contract: its factor,
 * rates, totals, resource state and a nested cost estimate result. Two implicit operators convert
 * it to and from the domain SubcontractorItemCalculationResult. Conversion out copies each value
 * into the constructor and turns the nested result into its own surrogate. Conversion back does
 * the reverse. Both operators turn null into null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public sealed class SubcontractorItemCalculationResultSurrogate
    {
        /// <summary>
        /// This private parameterless constructor lets protobuf-net create an empty instance to
        /// fill during deserialization, while other code has to use the full constructor.
        /// </summary>
        private SubcontractorItemCalculationResultSurrogate()
        {
        }

        public SubcontractorItemCalculationResultSurrogate(
            Guid id,
            decimal effectiveFactor,
            decimal? factoredRate,
            decimal? quotedTotalFactored,
            decimal? independentCostEstimateTotal,
            CostEstimateCalculationResultSurrogate costEstimateCalculationResult,
            BaseResourceState resourceState,
            decimal rate,
            decimal total)
        {
            Id = id;
            EffectiveFactor = effectiveFactor;
            FactoredRate = factoredRate;
            QuotedTotalFactored = quotedTotalFactored;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            ResourceState = resourceState;
            Rate = rate;
            Total = total;
        }
        /// <summary>
        /// The ProtoMember numbers identify each value in stored or sent data, so renumbering one
        /// makes earlier data read into the wrong member. ResourceState is tag 9 even though the
        /// constructor takes it before Rate and Total.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public decimal EffectiveFactor { get; }
        [ProtoMember(3)]
        public decimal? FactoredRate { get; }
        [ProtoMember(4)]
        public decimal? QuotedTotalFactored { get; }
        [ProtoMember(5)]
        public decimal? IndependentCostEstimateTotal { get; }
        [ProtoMember(6)]
        public CostEstimateCalculationResultSurrogate CostEstimateCalculationResult { get; }
        [ProtoMember(7)]
        public decimal Rate { get; }
        [ProtoMember(8)]
        public decimal Total { get; }
        [ProtoMember(9)]
        public BaseResourceState ResourceState { get; }

        public static implicit operator SubcontractorItemCalculationResultSurrogate(
            SubcontractorItemCalculationResult value)
        {
            if (value == null)
            {
                return null;
            }

            // The domain IndependentCostEstimateAllocatedTotal is stored in
            // IndependentCostEstimateTotal. The cast to the concrete CostEstimateCalculationResult
            // lets the conversion to its surrogate apply.
            return new SubcontractorItemCalculationResultSurrogate(
                value.Id,
                value.EffectiveFactor,
                value.FactoredRate,
                value.QuotedTotalFactored,
                value.IndependentCostEstimateAllocatedTotal,
                (CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                value.ResourceState,
                value.Rate,
                value.Total);
        }

        public static implicit operator SubcontractorItemCalculationResult(
            SubcontractorItemCalculationResultSurrogate value)
        {
            if (value == null)
            {
                return null;
            }

            // Arguments go in the same order as in the surrogate constructor. The nested surrogate
            // is cast back to the domain result class before it is passed on.
            return new SubcontractorItemCalculationResult(
                value.Id,
                value.EffectiveFactor,
                value.FactoredRate,
                value.QuotedTotalFactored,
                value.IndependentCostEstimateTotal,
                (CostEstimateCalculationResult)value.CostEstimateCalculationResult,
                value.ResourceState,
                value.Rate,
                value.Total);
        }
    }
}
