using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines the token used when making an update name request for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UpdateNameRequestDto
    {
        /// <summary>
        /// Gets the Id of the <see cref="UpdateNameRequestDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the Name of the <see cref="UpdateNameRequestDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; private set; } = string.Empty;

        /// <summary>
        /// Initialize an empty <see cref="UpdateNameRequestDto"/>
        /// </summary>
        private UpdateNameRequestDto() { }

        /// <summary>
        /// Initialize a new <see cref="UpdateNameRequestDto"/> with the Id and the Name of the request
        /// </summary>
        public UpdateNameRequestDto(Guid id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
