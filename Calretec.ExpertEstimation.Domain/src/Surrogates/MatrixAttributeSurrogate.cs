/*
 * Carries one matrix attribute through protobuf serialization and converts it to and from the
 * domain MatrixAttribute, with null mapping to null in both directions. Each member, including the
 * attribute type and sort order, is copied one to one.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixAttributeSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }
        [ProtoMember(2)] public Guid MatrixId { get; }
        [ProtoMember(3)] public string Name { get; }
        [ProtoMember(4)] public string Description { get; }
        [ProtoMember(5)] public MatrixAttributeType AttributeType { get; }
        [ProtoMember(6)] public int SortOrder { get; }

        public MatrixAttributeSurrogate()
        {
        }

        public MatrixAttributeSurrogate(Guid id, Guid matrixId, string name, string description,
            MatrixAttributeType attributeType, int sortOrder)
        {
            Id = id;
            MatrixId = matrixId;
            Name = name;
            Description = description;
            AttributeType = attributeType;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Reads the identity from the domain attribute's Id, so the serialized form keeps it even
        /// though the reverse constructor does not accept one.
        /// </summary>
        public static implicit operator MatrixAttributeSurrogate(MatrixAttribute value) => value == null
            ? null
            : new MatrixAttributeSurrogate(value.Id, value.MatrixId, value.Name, value.Description, value.AttributeType,
                value.SortOrder);

        /// <summary>
        /// The domain constructor takes no id, so Id is set through the object initializer after
        /// construction; without it the rebuilt attribute's Id would not come from the serialized
        /// value.
        /// </summary>
        public static implicit operator MatrixAttribute(MatrixAttributeSurrogate value) => value == null
            ? null
            : new MatrixAttribute(value.MatrixId, value.Name, value.Description, value.AttributeType, value.SortOrder)
                {Id = value.Id};
    }
}
