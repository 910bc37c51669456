using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines a <see cref="ISubcontractorComparisonItem"/> for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonItemDto
    {
        /// <summary>
        /// Gets the Id of the <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the CostScheduleItemId of the <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid CostScheduleItemId { get; private set; }

        /// <summary>
        /// Gets the ResourceId of the <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid ResourceId { get; private set; }

        /// <summary>
        /// Gets the Quantity of the <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal Quantity { get; private set; }

        /// <summary>
        /// Gets the EstimatedQuantity of the <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public decimal? EstimatedQuantity { get; private set; }

        /// <summary>
        /// Initialize an empty instance of <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        private SubcontractorComparisonItemDto() { }

        /// <summary>
        /// Initialize a new instance of <see cref="SubcontractorComparisonItemDto"/>
        /// </summary>
        /// <param name="id">
        /// The id of a <see cref="SubcontractorComparisonItemDto"/>
        /// </param>
        /// <param name="costScheduleItemId">
        /// The CostScheduleItemId of a <see cref="SubcontractorComparisonItemDto"/>
        /// </param>
        /// <param name="resourceId">
        /// The ResourceId of a <see cref="SubcontractorComparisonItemDto"/>
        /// </param>
        /// <param name="quantity">
        /// The Quantity of a <see cref="SubcontractorComparisonItemDto"/>
        /// </param>
        /// <param name="estimatedQuantity">
        /// The EstimatedQuantity of a <see cref="SubcontractorComparisonItemDto"/>
        /// </param>
        public SubcontractorComparisonItemDto(Guid id,
                                              Guid costScheduleItemId,
                                              Guid resourceId,
                                              decimal quantity,
                                              decimal? estimatedQuantity)
        {
            // The values are copied unchanged. EstimatedQuantity may be null, while Quantity
            // always carries a value.
            Id = id;
            CostScheduleItemId = costScheduleItemId;
            ResourceId = resourceId;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
        }

        /// <summary>
        /// Create an instance of <see cref="SubcontractorComparisonItemDto"/> from an 
        /// <see cref="ISubcontractorComparisonItem"/> data source
        /// </summary>
        /// <param name="item">
        /// The <see cref="ISubcontractorComparisonItem"/> data source
        /// </param>
        /// <returns>
        /// The <see cref="SubcontractorComparisonItemDto"/> token
        /// </returns>
        public static SubcontractorComparisonItemDto Create(ISubcontractorComparisonItem item)
        {
            // Any field added to this DTO must also be mapped here. A null item throws
            // NullReferenceException on the first property access.
            return new SubcontractorComparisonItemDto(item.Id,
                                                      item.CostScheduleItemId,
                                                      item.ResourceId,
                                                      item.Quantity,
                                                      item.EstimatedQuantity);
        }
    }
}
