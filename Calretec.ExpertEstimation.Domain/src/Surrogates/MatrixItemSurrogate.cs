/*
 * Carries one matrix item through protobuf serialization and converts it to and from the domain
 * MatrixItem, with null mapping to null. The item refers to its cost estimate template by Guid and
 * holds attribute values keyed by Guid. Its location uses MatrixItemLocationSurrogate from the
 * serialization surrogates namespace.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixItemSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }
        [ProtoMember(2)] public Guid MatrixId { get; }
        [ProtoMember(3)] public string MatrixItemName { get; }
        [ProtoMember(4)] public MatrixItemLocationSurrogate Location { get; }
        [ProtoMember(5)] public Guid MatrixCostEstimateTemplateId { get; }
        [ProtoMember(6)] public Dictionary<Guid, decimal> Attributes { get; }

        public MatrixItemSurrogate()
        {
            // Created up front because the serializer fills this get-only dictionary in place, so
            // an item without attributes comes back with an empty map.
            Attributes = new Dictionary<Guid, decimal>();
        }

        public MatrixItemSurrogate(Guid id, Guid matrixId, string matrixItemName,
            MatrixItemLocationSurrogate location,
            Guid matrixCostEstimateTemplateId,
            Dictionary<Guid, decimal> attributes)
        {
            Id = id;
            MatrixId = matrixId;
            MatrixItemName = matrixItemName;
            Location = location;
            MatrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            Attributes = attributes;
        }

        /// <summary>
        /// The cast needs the domain attribute map to be a Dictionary&lt;Guid, decimal&gt; at
        /// runtime, or it throws InvalidCastException.
        /// </summary>
        public static implicit operator MatrixItemSurrogate(MatrixItem value) => value == null
            ? null
            : new MatrixItemSurrogate(value.Id, value.MatrixId, value.MatrixItemName, value.Location,
                value.MatrixCostEstimateTemplateId,
                (Dictionary<Guid, decimal>)value.Attributes);

        /// <summary>
        /// Id is set by initializer after construction, since the domain constructor takes no id.
        /// </summary>
        public static implicit operator MatrixItem(MatrixItemSurrogate value) => value == null
            ? null
            : new MatrixItem(value.MatrixId,
                value.MatrixItemName,
                value.Location,
                value.MatrixCostEstimateTemplateId,
                value.Attributes)
                {Id = value.Id};
    }
}
