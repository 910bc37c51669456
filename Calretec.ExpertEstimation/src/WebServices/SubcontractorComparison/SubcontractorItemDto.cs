using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines a Subcontractor Item for internal Communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemDto
    {
        /// <summary>
        /// Initialize an Empty <see cref="SubcontractorItemDto"/>
        /// </summary>
        private SubcontractorItemDto() { }

        /// <summary>
        /// Initialize an <see cref="SubcontractorItemDto"/> with the specified values
        /// </summary>
        /// <param name="id">
        /// The <see cref="Guid"/> that represents the <see cref="SubcontractorItemDto"/> id
        /// </param>
        /// <param name="subcontractorComparisonItemId">
        /// The <see cref="Guid"/> representing the SubcontractorComparisonItemId of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="costScheduleItemId">
        /// The <see cref="Guid"/> representing the CostScheduleItemId of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="rateSourceSubcontractorId">
        /// The <see cref="Guid"/> that represents the RateSourceSubcontractorId of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="comments">
        /// The comments of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="factor">
        /// The <see cref="decimal"/> that represents the Factor value of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="resourceState">
        /// The <see cref="BaseResourceState"/> of this <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="overrideQuantity">
        /// The <see cref="decimal"/> that represents the override quantity for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="estimatedQuantity">
        /// The <see cref="decimal"/> that represents the estimated quantity for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="quotedRate">
        /// The <see cref="decimal"/> that represents the quoted rate for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="effectiveFactor">
        /// The <see cref="decimal"/> that represents the quoted factor for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="factoredRate">
        /// The <see cref="decimal"/> that represents the factored rate for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="quotedTotalFactored">
        /// The <see cref="decimal"/> that represents the quoted total factored for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="independentCostEstimatePercent">
        /// The <see cref="decimal"/> that represents the independent cost estimate percent value for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="independentCostEstimateAllocatedTotal">
        /// The <see cref="decimal"/> that represents the independent cost estimate allocated total value for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="costEstimateTotal">
        /// The <see cref="decimal"/> that represents the cost estimate total value for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="subcontractorRate">
        /// The <see cref="decimal"/> that represents the subcontractor rate value for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="total">
        /// The <see cref="decimal"/> that represents the total for the <see cref="SubcontractorItemDto"/>
        /// </param>
        /// <param name="useQuantityOnly">
        /// The <see cref="bool"/> that defines whether or not the SubcontractorItem should use quantity only
        /// </param>
        public SubcontractorItemDto(Guid id,
                                    Guid subcontractorComparisonItemId,
                                    Guid costScheduleItemId,
                                    Guid rateSourceSubcontractorId,
                                    string comments,
                                    decimal factor,
                                    BaseResourceState resourceState,
                                    decimal? overrideQuantity,
                                    decimal? estimatedQuantity,
                                    decimal? quotedRate,
                                    decimal effectiveFactor,
                                    decimal? factoredRate,
                                    decimal? quotedTotalFactored,
                                    decimal? independentCostEstimatePercent,
                                    decimal? independentCostEstimateAllocatedTotal,
                                    decimal? costEstimateTotal,
                                    decimal? subcontractorRate,
                                    decimal? total,
                                    bool useQuantityOnly)
        {
            // The constructor takes parameters in a different order from the ProtoMember numbers.
            // Wire identity comes only from the tag numbers, so reordering these assignments or
            // parameters never changes the serialized form, but renumbering a tag breaks every
            // peer that still uses the old one.
            Id = id;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            CostScheduleItemId = costScheduleItemId;
            RateSourceSubcontractorId = rateSourceSubcontractorId;
            Comments = comments;
            Factor = factor;
            // The assignments copy the arguments as given and check none of them. A null comments
            // argument stays null, and no relation between Factor, EffectiveFactor, QuotedRate and
            // FactoredRate is enforced here.
            EstimatedQuantity = estimatedQuantity;
            QuotedRate = quotedRate;
            IndependentCostEstimatePercent = independentCostEstimatePercent;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            CostEstimateTotal = costEstimateTotal;
            SubcontractorRate = subcontractorRate;
            Total = total;
            EffectiveFactor = effectiveFactor;
            FactoredRate = factoredRate;
            QuotedTotalFactored = quotedTotalFactored;
            // ResourceState is an enum sent by tag 17. Adding members is tolerated on the wire,
            // but renumbering existing members changes what old peers read.
            ResourceState = resourceState;
            OverrideQuantity = overrideQuantity;
            // UseQuantityOnly is tag 19, the highest tag in this contract, so the next new member
            // should take tag 20 or above and leave 1 to 19 alone.
            UseQuantityOnly = useQuantityOnly;
        }

        /// <summary>
        /// Gets the Id of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the SubcontractorComparisonItemId of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorComparisonItemId { get; private set; }

        /// <summary>
        /// Gets the CostScheduleItemId for the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid CostScheduleItemId { get; private set; }

        /// <summary>
        /// Gets the QuotedRate value of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? QuotedRate { get; private set; }

        /// <summary>
        /// Gets the IndependentCostEstimatePercent value of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public decimal? IndependentCostEstimatePercent { get; private set; }

        /// <summary>
        /// Gets the IndependentCostEstimateAllocatedTotal value of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }

        /// <summary>
        /// Gets the CostEstimateTotal value of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public decimal? CostEstimateTotal { get; private set; }

        /// <summary>
        /// Gets the Total value of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal? Total { get; private set; }

        /// <summary>
        /// Gets the RateSourceSubcontractorId of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public Guid RateSourceSubcontractorId { get; private set; }

        /// <summary>
        /// Gets the Comments of this <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public string Comments { get; private set; }

        /// <summary>
        /// Gets the Factor of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public decimal Factor { get; private set; }

        /// <summary>
        /// Gets the EffectiveFactor of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public decimal EffectiveFactor { get; private set; }

        /// <summary>
        /// Gets the FactoredRate of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public decimal? FactoredRate { get; private set; }

        /// <summary>
        /// Gets the QuotedTotalFactored of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(14)]
        public decimal? QuotedTotalFactored { get; private set; }

        /// <summary>
        /// Gets the SubcontractorRate of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(15)]
        public decimal? SubcontractorRate { get; private set; }

        /// <summary>
        /// Gets the EstimatedQuantity of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(16)]
        public decimal? EstimatedQuantity { get; private set; }

        /// <summary>
        /// Gets the <see cref="BaseResourceState"/> of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(17)]
        public BaseResourceState ResourceState { get; private set; }

        /// <summary>
        /// Gets the OverrideQuantity of the <see cref="SubcontractorItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(18)]
        public decimal? OverrideQuantity { get; private set; }

        /// <summary>
        /// Gets whether or not the new Quantity should be used instead of Quantity multiplied by Rate
        /// </summary>
        [DataMember]
        [ProtoMember(19)]
        public bool UseQuantityOnly { get; private set; }
    }
}
