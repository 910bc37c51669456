using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{ 
    /// <summary>
    /// Defines the token used when making an update description request for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UpdateDescriptionRequestDto
    {
        /// <summary>
        /// Gets the Id of the <see cref="UpdateDescriptionRequestDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the Description of the <see cref="UpdateDescriptionRequestDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)] 
        public string Description { get; private set; } = string.Empty;
        
        /// <summary>
        /// Initialize an empty <see cref="UpdateDescriptionRequestDto"/>
        /// </summary>
        private UpdateDescriptionRequestDto() { }

        /// <summary>
        /// Initialize a new <see cref="UpdateDescriptionRequestDto"/> with the Id and the Description of the request
        /// </summary>
        /// <param name="id">
        /// The Id of the <see cref="UpdateDescriptionRequestDto"/>
        /// </param>
        /// <param name="description">
        /// The Description of the <see cref="UpdateDescriptionRequestDto"/>
        /// </param>
        public UpdateDescriptionRequestDto(Guid id, string description)
        {
            // The description is stored as given, so null overrides the empty-string default.
            Id = id;
            Description = description;
        }
    }
}
