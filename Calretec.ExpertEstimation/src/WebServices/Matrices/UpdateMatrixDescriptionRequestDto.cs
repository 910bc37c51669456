/*
 * Holds one matrix's id and its new description, which protobuf-net reads through tags 1 and 2 and
 * DataContract serialization reads by member name.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// The new description of one matrix.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixDescriptionRequestDto
    {
        /// <summary>
        /// This parameterless constructor exists for the serializers; it is protected, so other
        /// code has to supply both id and description.
        /// </summary>
        protected UpdateMatrixDescriptionRequestDto() { }

        public UpdateMatrixDescriptionRequestDto(Guid id, string description)
        {
            Id = id;
            Description = description;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }
    }
}
