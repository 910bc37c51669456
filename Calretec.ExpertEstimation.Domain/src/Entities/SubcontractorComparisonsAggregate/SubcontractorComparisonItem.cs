/*
 * A single row of a subcontractor comparison ties a cost schedule item to the resource that prices
 * it, with a fixed quantity and an optional estimated quantity. Only the linked resource can
 * change after construction: SetLinkedResourceId updates it, raises
 * SubcontractorComparisonItemResourceIdChanged, and returns the previous id, or returns the
 * current id with no fact when nothing changes.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorComparisonItemSurrogate))]
    public sealed class SubcontractorComparisonItem : Entity, ISubcontractorComparisonItem
    {
        public SubcontractorComparisonItem()
        { }

        /// <summary>
        /// Creates a new row with a fresh id. The JSON constructor is used when the id already
        /// exists.
        /// </summary>
        public SubcontractorComparisonItem(Guid subcontractorComparisonId, Guid costScheduleItemId, Guid resourceId, decimal quantity, decimal? estimatedQuantity)
            : this(Guid.NewGuid(), subcontractorComparisonId, costScheduleItemId, resourceId, quantity, estimatedQuantity)
        { }

        [JsonConstructor]
        public SubcontractorComparisonItem(Guid id, Guid subcontractorComparisonId, Guid costScheduleItemId, Guid resourceId,
                                           decimal quantity, decimal? estimatedQuantity)
            : base(id)
        {
            CostScheduleItemId = costScheduleItemId;
            SubcontractorComparisonId = subcontractorComparisonId;
            ResourceId = resourceId;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
        }

        public Guid CostScheduleItemId { get; private set; }

        public Guid SubcontractorComparisonId { get; }

        public Guid ResourceId { get; private set; }

        /// <summary>
        /// Quantity and EstimatedQuantity have no setter. A different quantity means building a new
        /// item.
        /// </summary>
        public decimal Quantity {get;}

        public decimal? EstimatedQuantity {get;}

        /// <summary>
        /// Any Guid is accepted here, including Guid.Empty, which SubcontractorComparison.SetItems
        /// would reject.
        /// </summary>
        public Guid SetLinkedResourceId(Guid projectId, Guid resourceId)
        {
            if (ResourceId == resourceId)
                return ResourceId;

            var oldResourceId = ResourceId;

            ResourceId = resourceId;

            // The fact is given the item itself, so handlers see the new ResourceId.
            DomainFacts.Raise(new SubcontractorComparisonItemResourceIdChanged(projectId, SubcontractorComparisonId, this));

            return oldResourceId;
        }
    }
}
