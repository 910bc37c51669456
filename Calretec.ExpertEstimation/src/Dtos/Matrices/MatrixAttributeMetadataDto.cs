/*
 * Describes one attribute of a matrix for data-contract and protobuf-net serialization: its
 * identity, its owning matrix, its display text, its kind and its sort position. Protobuf tags 1
 * to 6 fix the wire layout, so renumbering them breaks exchanged messages.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixAttributeMetadataDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Id of the matrix that this attribute belongs to.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public MatrixAttributeType AttributeType { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public int SortOrder { get; set; }
    }
}
