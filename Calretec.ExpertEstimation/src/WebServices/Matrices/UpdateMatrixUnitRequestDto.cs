/*
 * Holds one matrix's id and its new unit for a batch field update; protobuf-net serializes it
 * through tags 1 and 2.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// The new unit of one matrix.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixUnitRequestDto
    {
        protected UpdateMatrixUnitRequestDto() { }

        public UpdateMatrixUnitRequestDto(Guid id, string unit)
        {
            Id = id;
            Unit = unit;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Unit is stored as given; nothing here rejects a null or empty string.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Unit { get; set; }
    }
}
