/*
 * Copies one subcontractor comparison item between SubcontractorComparisonItem and a protobuf-net
 * contract: the ids of a comparison, a cost schedule item and a resource, plus a quantity and an
 * optional estimated quantity. Null converts to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorComparisonItemSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public Guid SubcontractorComparisonId { get; }

        [ProtoMember(3)]
        public Guid CostScheduleItemId { get; }

        [ProtoMember(4)]
        public Guid ResourceId { get; }

        [ProtoMember(5)]
        public decimal Quantity { get; }

        /// <summary>
        /// This property is nullable, unlike Quantity, so a missing estimate stays null through
        /// both conversions.
        /// </summary>
        [ProtoMember(6)]
        public decimal? EstimatedQuantity { get; }

        /// <summary>
        /// There is nothing to pre-create, because every member is a value type.
        /// </summary>
        public SubcontractorComparisonItemSurrogate()
        {
        }

        /// <summary>
        /// The first four parameters are all Guids, so reordering them compiles without error. Both
        /// operators must keep this order.
        /// </summary>
        public SubcontractorComparisonItemSurrogate(Guid id, Guid subcontractorComparisonId, Guid costScheduleItemId, Guid resourceId,
            decimal quantity, decimal? estimatedQuantity)
        {
            Id = id;
            SubcontractorComparisonId = subcontractorComparisonId;
            CostScheduleItemId = costScheduleItemId;
            ResourceId = resourceId;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
        }

        public static implicit operator SubcontractorComparisonItemSurrogate(SubcontractorComparisonItem value)
        {
            return value == null ? null : new SubcontractorComparisonItemSurrogate(
                value.Id,
                value.SubcontractorComparisonId,
                value.CostScheduleItemId,
                value.ResourceId,
                value.Quantity,
                value.EstimatedQuantity);
        }

        public static implicit operator SubcontractorComparisonItem(SubcontractorComparisonItemSurrogate value)
        {
            return value == null ? null : new SubcontractorComparisonItem(
                value.Id,
                value.SubcontractorComparisonId,
                value.CostScheduleItemId,
                value.ResourceId,
                value.Quantity,
                value.EstimatedQuantity);
        }
    }
}
