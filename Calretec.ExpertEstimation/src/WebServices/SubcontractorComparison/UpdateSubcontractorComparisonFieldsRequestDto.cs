using ProtoBuf;

using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines the token used when making an update fields request of a <see cref="UpdateSubcontractorComparisonFieldsRequest"/> for internal comm
    /// </summary>
    [ProtoContract]
    [DataContract]
    public sealed class UpdateSubcontractorComparisonFieldsRequestDto
    {
        /// <summary>
        /// Gets the ComparisonId of the <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/>
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ComparisonId { get; private set; }

        /// <summary>
        /// Gets the Fields of the <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/>
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public SubcontractorComparisonFields Fields { get; set; }

        /// <summary>
        /// Gets the Name of the fields of the <see cref="Fields"/>
        /// </summary>
        [ProtoMember(3)] 
        [DataMember]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets the Description of the Fields of the <see cref="Fields"/>
        /// </summary>
        [ProtoMember(4)] 
        [DataMember]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Initialize a empty <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/>
        /// </summary>
        private UpdateSubcontractorComparisonFieldsRequestDto() { }

        /// <summary>
        /// Initialize an <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/> with the specified values
        /// </summary>
        /// <param name="comparisonId">
        /// The id of the <see cref="UpdateSubcontractorComparisonFieldsRequestDto"/>
        /// </param>
        public UpdateSubcontractorComparisonFieldsRequestDto(Guid comparisonId)
        {
            // Only ComparisonId is set by the constructor. Fields, Name and Description have
            // public setters and are filled in afterwards, and an unset Name or Description stays
            // as an empty string.
            ComparisonId = comparisonId;
        }
    }
}
