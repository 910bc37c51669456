/*
 * Holds one matrix's id and its new name for a batch field update; protobuf-net serializes it
 * through tags 1 and 2.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// The new name of one matrix.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixNameRequestDto
    {
        /// <summary>
        /// This constructor is for the serializers only; it is protected, so other code must supply
        /// both id and name.
        /// </summary>
        protected UpdateMatrixNameRequestDto() { }

        public UpdateMatrixNameRequestDto(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }
    }
}
