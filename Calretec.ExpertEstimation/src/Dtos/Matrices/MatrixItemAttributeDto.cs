/*
 * One attribute value on a matrix item: the attribute's id, name, description and type, together
 * with the item's decimal value for it. MatrixAttributeMetadataDto, by contrast, describes an
 * attribute without a value.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixItemAttribute .
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]

    public class MatrixItemAttributeDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal Value { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public MatrixAttributeType AttributeType { get; set; }
    }
}
