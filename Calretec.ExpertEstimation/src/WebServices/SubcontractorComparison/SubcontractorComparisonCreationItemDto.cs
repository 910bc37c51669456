using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{ 
    /// <summary>
    /// Defines an item used as SubcontractorComparison item creation parameter for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonCreationItemDto
    {
        /// <summary>
        /// Gets the CostScheduleItemId of a selected item to be compared
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid CostScheduleItemId { get; private set; }
        
        /// <summary>
        /// Gets the ComparisonItemResourceName of a selected item to be compared
        /// </summary>
        [DataMember]
        [ProtoMember(2)] 
        public string ComparisonItemResourceName { get; private set; } = string.Empty;
        
        /// <summary>
        /// Gets the Quantity of a selected item to be compared
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal? Quantity { get; private set; }
        
        /// <summary>
        /// Gets the EstimatedQuantity of a selected item to be compared
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? EstimatedQuantity { get; private set; }

        /// <summary>
        /// Gets whether or not the ApplyProrata should be applied for in <see cref="SubcontractorComparisonCreationItemDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public bool ApplyProrata { get; private set; }

        /// <summary>
        /// Initialize an empty instance of <see cref="SubcontractorComparisonCreationItemDto"/>
        /// </summary>
        private SubcontractorComparisonCreationItemDto() { }

        /// <summary>
        /// Initialize a new <see cref="SubcontractorComparisonCreationItemDto"/> with the specified parameters
        /// </summary>
        /// <param name="costScheduleItemId">
        /// The CostScheduleItemId of a selected item to be compared
        /// </param>
        /// <param name="comparisonItemResourceName">
        /// The ComparisonItemResourceName of a selected item to be compared
        /// </param>
        /// <param name="quantity">
        /// The Quantity of a selected item to be compared
        /// </param>
        /// <param name="estimatedQuantity">
        /// The EstimatedQuantity of a selected item to be compared
        /// </param>
        /// <param name="applyProrata">
        /// The <see cref="bool"/> that defines whether or not the ApplyProrata should be applied to the creation params object 
        /// </param>
        public SubcontractorComparisonCreationItemDto(Guid costScheduleItemId,
                                                      string comparisonItemResourceName,
                                                      decimal? quantity,
                                                      decimal? estimatedQuantity,
                                                      bool applyProrata)
        {
            // Quantity is nullable here, unlike on the item DTOs, so a creation entry may leave it
            // unset. Tag 5 is not used by this class, so it should not be assigned to a new member
            // without care.
            CostScheduleItemId = costScheduleItemId;
            ComparisonItemResourceName = comparisonItemResourceName;
            Quantity = quantity;
            EstimatedQuantity = estimatedQuantity;
            // ApplyProrata defaults to false when the private constructor is used during
            // deserialization and the tag is absent.
            ApplyProrata = applyProrata;
        }
    }
}
