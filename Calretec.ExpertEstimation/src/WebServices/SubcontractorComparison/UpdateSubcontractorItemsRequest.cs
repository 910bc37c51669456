/*
 * Carries edits to the items of one subcontractor in a comparison, as an immutable request holding
 * an array of per-item update dtos. Both classes are built through their public constructors and
 * expose only private setters, so callers cannot change them afterwards, while protobuf-net and
 * the data contract serializer fill them through the private parameterless constructors and
 * private setters. Wire layout is fixed by the tag numbers, not by constructor parameter order.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public sealed class UpdateSubcontractorItemsRequest : IRequest
    {
        public UpdateSubcontractorItemsRequest(
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            bool isAutomaticProportioning,
            UpdateSubcontractorItemDto[] subcontractorItems)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            IsAutomaticProportioning = isAutomaticProportioning;
            // Stores the array as given; passing null replaces the empty-array default with null.
            SubcontractorItems = subcontractorItems;
        }

        /// <summary>
        /// Lets the serializers create an instance before setting properties; being private, it
        /// forces callers through the public constructor.
        /// </summary>
        private UpdateSubcontractorItemsRequest()
        {
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorId { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public bool IsAutomaticProportioning { get; private set; }

        /// <summary>
        /// Tag 4 holds the item dtos; their own tags restart at 1 inside each nested message.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public UpdateSubcontractorItemDto[] SubcontractorItems { get; private set; } = System.Array.Empty<UpdateSubcontractorItemDto>();
    }

    [ProtoContract]
    [DataContract]
    public sealed class UpdateSubcontractorItemDto
    {

        private UpdateSubcontractorItemDto()
        {

        }

        /// <summary>
        /// Parameter order differs from tag order: comments, overrideEstimatedQuantity,
        /// resourceState and overrideQuantity map to tags 6, 7, 8 and 9, so positional arguments
        /// must follow the parameter list, not the tags.
        /// </summary>
        public UpdateSubcontractorItemDto(
            Guid subcontractorItemId,
            decimal? quotedRate,
            decimal? independentCostEstimatePercent,
            Guid rateSourceSubcontractorId,
            decimal factor,
            BaseResourceState resourceState,
            decimal? overrideQuantity,
            decimal? overrideEstimatedQuantity,
            string comments,
            bool applyProrata,
            bool useQuantityOnly)
        {
            SubcontractorItemId = subcontractorItemId;
            QuotedRate = quotedRate;
            IndependentCostEstimatePercent = independentCostEstimatePercent;
            RateSourceSubcontractorId = rateSourceSubcontractorId;
            Factor = factor;
            OverrideEstimatedQuantity = overrideEstimatedQuantity;
            Comments = comments;
            OverrideQuantity = overrideQuantity;
            ResourceState = resourceState;
            ApplyProrata = applyProrata;
            UseQuantityOnly = useQuantityOnly;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorItemId { get; private set; }

        /// <summary>
        /// The nullable rates and quantities let a null mean no value, distinct from zero; Factor
        /// and the Guid have no such state.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal? QuotedRate { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal? IndependentCostEstimatePercent { get; private set; }

        /// <summary>
        /// Not nullable, so an unset source arrives as Guid.Empty.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Guid RateSourceSubcontractorId { get; private set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal Factor { get; private set; }

        [ProtoMember(6)]
        [DataMember]
        public string Comments { get; private set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? OverrideEstimatedQuantity { get; private set; }

        [ProtoMember(8)]
        [DataMember]
        public BaseResourceState ResourceState { get; private set; }

        [ProtoMember(9)]
        [DataMember]
        public decimal? OverrideQuantity { get; private set; }

        [ProtoMember(10)]
        [DataMember]
        public bool ApplyProrata { get; private set; }

        [ProtoMember(11)]
        [DataMember]
        public bool UseQuantityOnly { get; private set; }
    }
}
