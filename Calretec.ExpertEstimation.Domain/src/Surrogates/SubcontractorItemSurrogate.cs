/*
 * Maps a subcontractor's line within a comparison to a protobuf-net contract and back. The line
 * holds links to the comparison, comparison item, cost schedule item and subcontractor, plus
 * comments, factor, quantities, rates, an independent-estimate percent, a nested cost estimate and
 * the id of the subcontractor the rate is taken from. The two implicit operators copy fields by
 * position through the constructors and convert the nested cost estimate through its own
 * surrogate. Both turn null into null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorItemSurrogate
    {
        /// <summary>
        /// This parameterless constructor is for protobuf-net, which builds the instance empty and
        /// then fills the tagged members.
        /// </summary>
        public SubcontractorItemSurrogate()
        {
        }

        public SubcontractorItemSurrogate(
            Guid id,
            Guid subcontractorComparisonId,
            Guid subcontractorComparisonItemId,
            Guid costScheduleItemId,
            Guid subcontractorId,
            string comments,
            decimal factor,
            BaseResourceState resourceState,
            decimal? overrideQuantity,
            decimal? estimatedQuantity,
            decimal? quotersRate,
            decimal? independentCostEstimatePercent,
            CostEstimateSurrogate costEstimate,
            Guid rateSourceSubcontractorId,
            bool useQuantityOnly)
        {
            Id = id;
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            CostScheduleItemId = costScheduleItemId;
            SubcontractorId = subcontractorId;
            Comments = comments;
            Factor = factor;
            ResourceState = resourceState;
            OverrideQuantity = overrideQuantity;
            EstimatedQuantity = estimatedQuantity;
            QuotersRate = quotersRate;
            IndependentCostEstimatePercent = independentCostEstimatePercent;
            CostEstimate = costEstimate;
            RateSourceSubcontractorId = rateSourceSubcontractorId;
            UseQuantityOnly = useQuantityOnly;
        }
        /// <summary>
        /// Tag numbers, not declaration or constructor order, set the wire layout. QuotersRate is
        /// tag 6 although its constructor parameter comes after the quantities. Properties can be
        /// reordered freely, but a tag must never be renumbered or reused.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public Guid SubcontractorComparisonId { get; }
        [ProtoMember(3)]
        public Guid SubcontractorComparisonItemId { get; }
        [ProtoMember(4)]
        public Guid CostScheduleItemId { get; }
        [ProtoMember(5)]
        public Guid SubcontractorId { get; }
        /// <summary>
        /// Holds the domain QuotedRate. The name is spelled differently in the two types, so a
        /// search for one name misses the other.
        /// </summary>
        [ProtoMember(6)]
        public decimal? QuotersRate { get; }
        [ProtoMember(7)]
        public decimal? IndependentCostEstimatePercent { get; }
        [ProtoMember(8)]
        public CostEstimateSurrogate CostEstimate { get; }
        [ProtoMember(9)]
        public Guid RateSourceSubcontractorId { get; }
        [ProtoMember(10)]
        public string Comments { get; }
        [ProtoMember(11)]
        public decimal Factor { get; }
        /// <summary>
        /// Stores the domain OverrideEstimatedQuantity, not a computed estimate. On the way back it
        /// is passed in the same constructor position.
        /// </summary>
        [ProtoMember(12)]
        public decimal? EstimatedQuantity { get; }
        [ProtoMember(13)]
        public BaseResourceState ResourceState { get; }
        [ProtoMember(14)]
        public decimal? OverrideQuantity { get; }
        [ProtoMember(15)]
        public bool UseQuantityOnly { get; }

        public static implicit operator SubcontractorItemSurrogate(SubcontractorItem value)
        {
            if (value == null)
            {
                return null;
            }

            // The domain CostEstimate is cast to the concrete CostEstimate class first so that the
            // conversion to CostEstimateSurrogate can apply. Any other runtime type would throw
            // InvalidCastException here.
            return new SubcontractorItemSurrogate(
                value.Id,
                value.SubcontractorComparisonId,
                value.SubcontractorComparisonItemId,
                value.CostScheduleItemId,
                value.SubcontractorId,
                value.Comments,
                value.Factor,
                value.ResourceState,
                value.OverrideQuantity,
                value.OverrideEstimatedQuantity,
                value.QuotedRate,
                value.IndependentCostEstimatePercent,
                (CostEstimateSurrogate)(CostEstimate)value.CostEstimate,
                value.RateSourceSubcontractorId,
                value.UseQuantityOnly);
        }

        public static implicit operator SubcontractorItem(SubcontractorItemSurrogate value)
        {
            if (value == null)
            {
                return null;
            }

            // Mirrors the outward conversion with the same argument order, and converts the nested
            // surrogate back to a domain CostEstimate.
            return new SubcontractorItem(
                value.Id,
                value.SubcontractorComparisonId,
                value.SubcontractorComparisonItemId,
                value.CostScheduleItemId,
                value.SubcontractorId,
                value.Comments,
                value.Factor,
                value.ResourceState,
                value.OverrideQuantity,
                value.EstimatedQuantity,
                value.QuotersRate,
                value.IndependentCostEstimatePercent,
                (CostEstimate)value.CostEstimate,
                value.RateSourceSubcontractorId,
                value.UseQuantityOnly);
        }
    }
}
