using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines a <see cref="SubcontractorComparisonItemReinsertDto"/> for reinsert operations
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonItemReinsertDto
    {
        /// <summary>
        /// Gets the SubcontractorComparisonId of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Gets the SubcontractorComparisonItemId of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorComparisonItemId { get; private set; }

        /// <summary>
        /// Gets the CostScheduleItemId of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid CostScheduleItemId { get; private set; }

        /// <summary>
        /// Gets the ResourceId of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public Guid ResourceId { get; private set; }

        /// <summary>
        /// Gets the Quantity of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public decimal Quantity { get; private set; }

        /// <summary>
        /// Gets the EstimatedQuantity of the deleted <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? EstimatedQuantity { get; private set; }

        /// <summary>
        /// Initialize an empty instance of <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </summary>
        private SubcontractorComparisonItemReinsertDto() { }

        /// <summary>
        /// Initialize a new instance of <see cref="SubcontractorComparisonItemReinsertDto"/> with the specified values
        /// </summary>
        /// <param name="subcontractorComparisonId">
        /// The SubcontractorComparisonId of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        /// <param name="subcontractorComparisonItemId">
        /// The SubcontractorComparisonItemId of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        /// <param name="costScheduleItemId">
        /// The CostScheduleItemId of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        /// <param name="resourceId">
        /// The ResourceId of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        /// <param name="quantity">
        /// The Quantity of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        /// <param name="estimatedQuantity">
        /// The EstimatedQuantity of the new <see cref="SubcontractorComparisonItemReinsertDto"/>
        /// </param>
        public SubcontractorComparisonItemReinsertDto(Guid subcontractorComparisonId,
                                                      Guid subcontractorComparisonItemId,
                                                      Guid costScheduleItemId,
                                                      Guid resourceId,
                                                      decimal quantity,
                                                      decimal? estimatedQuantity)
        {
            // The item id is carried along with its comparison id, presumably so the item can be
            // restored under its earlier identity. Quantity and EstimatedQuantity travel with it
            // because the deleted record is not available to read them from.
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            CostScheduleItemId = costScheduleItemId;
            ResourceId = resourceId;
            Quantity = quantity;
            // This class has the same fields as SubcontractorComparisonItemDto plus
            // SubcontractorComparisonId, but its tag numbers are shifted by one. The two contracts
            // are not interchangeable on the wire.
            EstimatedQuantity = estimatedQuantity;
        }
    }
}
