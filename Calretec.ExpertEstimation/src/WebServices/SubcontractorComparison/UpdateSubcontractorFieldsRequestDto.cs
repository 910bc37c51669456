using System;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines the arguments of an update fields request for a <see cref="SubcontractorDto"/> for internal comm
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UpdateSubcontractorFieldsRequestDto
    {
        /// <summary>
        /// Gets the ComparisonId of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ComparisonId { get; private set; }

        /// <summary>
        /// Gets the SubcontractorId of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Gets the Fields of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public SubcontractorFields Fields { get; set; }

        /// <summary>
        /// Gets the Name of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets the Notes of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(5)] 
        public string Notes { get; set; } = string.Empty;

        /// <summary>
        /// Gets the Factor of the <see cref="UpdateSubcontractorFieldsRequestDto"/> request
        /// </summary>
        [DataMember]
        [ProtoMember(6, IsRequired = true)]
        public decimal Factor { get; set; } = 1m;

        /// <summary>
        /// Gets whether is the subcontractor is excluded or not
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public bool IsExcluded { get; set; }

        /// <summary>
        /// Initialize an empty instance of <see cref="UpdateSubcontractorFieldsRequestDto"/>
        /// </summary>
        private UpdateSubcontractorFieldsRequestDto() { }

        /// <summary>
        /// Initialize an <see cref="UpdateSubcontractorFieldsRequestDto"/> with the specified values
        /// </summary>
        /// <param name="comparisonId">
        /// The ComparisonId of the <see cref="UpdateSubcontractorFieldsRequestDto"/>
        /// </param>
        /// <param name="subcontractorId">
        /// The SubcontractorId of the <see cref="UpdateSubcontractorFieldsRequestDto"/>
        /// </param>
        public UpdateSubcontractorFieldsRequestDto(Guid comparisonId, Guid subcontractorId)
        {
            // Fields, Name, Notes, Factor and IsExcluded are set after construction. Factor starts
            // at 1, so an update that does not touch it still carries a neutral factor rather than
            // 0.
            ComparisonId = comparisonId;
            // Both ids are Guids set only here. Guid.Empty is not rejected.
            SubcontractorId = subcontractorId;
        }
    }
}
