using ProtoBuf;

using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines a serializable model of <see cref="ISubcontractorComparison"/> for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonDto
    {
        /// <summary>
        /// Get the Id of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the ItemsLockRecordId of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)] 
        public Guid ItemsLockRecordId { get; private set; }

        /// <summary>
        /// Gets the name of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Name { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the description of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public string Description { get; private set; } = string.Empty;

        /// <summary>
        /// Gets whether or not the <see cref="SubcontractorComparisonDto"/> is confirmed
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public bool IsConfirmed { get; private set; }

        /// <summary>
        /// Gets the <see cref="Guid"/> representing the SelectedSubcontractorId of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public Guid SelectedSubcontractorId { get; private set; }

        /// <summary>
        /// Gets the <see cref="decimal"/> representing the SelfPerformingTotal of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public decimal? SelfPerformingTotal { get; private set; }

        /// <summary>
        /// Gets the <see cref="decimal"/> representing the IndependentCostEstimateTotal of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public decimal? IndependentCostEstimateTotal { get; private set; }

        /// <summary>
        /// Gets the <see cref="decimal"/> representing the QuotedTotal of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public decimal? QuotedTotal { get; private set; }

        /// <summary>
        /// Gets the <see cref="decimal"/> representing the Total of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(14)]
        public decimal? Total { get; private set; }

        /// <summary>
        /// Gets the rank of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(15)] 
        public int Rank { get; private set; }

        /// <summary>
        /// Gets the percentage difference of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(16)] 
        public decimal PercentageDifference { get; private set; }

        /// <summary>
        /// Gets the items of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(7, OverwriteList = true)]
        public SubcontractorComparisonItemDto[] Items { get; private set; } =
            Array.Empty<SubcontractorComparisonItemDto>();

        /// <summary>
        /// Gets the subcontractor of the <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(8, OverwriteList = true)]
        public SubcontractorDto[] Subcontractors { get; private set; } =
            Array.Empty<SubcontractorDto>();

        /// <summary>
        /// Initialize an empty instance of <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        private SubcontractorComparisonDto() { }

        /// <summary>
        /// Initialize a new instance of <see cref="SubcontractorComparisonDto"/>
        /// </summary>
        /// <param name="name">
        /// The <see cref="string"/> name of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        public SubcontractorComparisonDto(string name)
        {
            // This constructor sets only Name and Description. The Id and ItemsLockRecordId stay
            // Guid.Empty, and Rank and PercentageDifference stay 0.
            Name = name;
            Description = string.Empty;
        }

        /// <summary>
        /// Initialize a new instance of <see cref="SubcontractorComparisonDto"/> with the specified values
        /// </summary>
        /// <param name="id">
        /// The <see cref="Guid"/> id of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="itemsLockRecordId">
        /// The <see cref="Guid"/> ItemsLockRecordId of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="name">
        /// The <see cref="string"/> name of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="description">
        /// The <see cref="string"/> description of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="isConfirmed">
        /// The <see cref="bool"/> IsConfirmed of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="items">
        /// An <see cref="SubcontractorComparisonItemDto"/> Array of items of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="subcontractors">
        /// An <see cref="SubcontractorDto"/> Array of items of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="selectedSubcontractorId">
        /// The <see cref="Guid"/> SelectedSubcontractorId of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="quotedTotal">
        /// The <see cref="decimal"/> QuotedTotal of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="selfPerformingTotal">
        /// The <see cref="decimal"/> SelfPerformingTotal of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="independentCostEstimateTotal">
        /// The <see cref="decimal"/> IndependentCostEstimateTotal of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="total">
        /// The <see cref="decimal"/> Total of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="rank">
        /// The <see cref="int"/> Rank of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        /// <param name="percentageDifference">
        /// The <see cref="decimal"/> PercentageDifference of a <see cref="SubcontractorComparisonDto"/>
        /// </param>
        public SubcontractorComparisonDto(Guid id,
                                          Guid itemsLockRecordId,
                                          string name,
                                          string description,
                                          bool isConfirmed,
                                          SubcontractorComparisonItemDto[] items,
                                          SubcontractorDto[] subcontractors,
                                          Guid selectedSubcontractorId,
                                          decimal? quotedTotal,
                                          decimal? selfPerformingTotal,
                                          decimal? independentCostEstimateTotal,
                                          decimal? total,
                                          int rank,
                                          decimal percentageDifference)
        {
            // The property tags are not in declaration order: Items uses 7 and Subcontractors uses
            // 8, while tags 6 and 13 are not used by this class. A new member must not reuse 6 or
            // 13 unless every peer agrees on what they mean.
            Id = id;
            ItemsLockRecordId = itemsLockRecordId;
            Name = name;
            Description = description;
            IsConfirmed = isConfirmed;
            // Both arrays are stored by reference, and a null argument overrides the empty-array
            // default. Tags 7 and 8 use OverwriteList, so incoming data replaces the array.
            Items = items;
            Subcontractors = subcontractors;
            // SelectedSubcontractorId is not checked against the Subcontractors array, so it may
            // name no entry or be Guid.Empty.
            SelectedSubcontractorId = selectedSubcontractorId;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            QuotedTotal = quotedTotal;
            Total = total;
            // Here Rank and PercentageDifference are non-nullable, unlike their nullable
            // counterparts on SubcontractorResultDto. A value of 0 is therefore sent even when no
            // ranking applies.
            Rank = rank;
            PercentageDifference = percentageDifference;
        }
    }
}
