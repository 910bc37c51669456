/*
 * Carries a matrix's attribute list through protobuf serialization and converts it to and from the
 * domain MatrixAttributeList. Both conversions map null to null, copy MatrixId and LockId
 * unchanged, and convert each item through MatrixAttributeSurrogate into a newly built list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixAttributeListSurrogate
    {
        /// <summary>
        /// The ProtoMember numbers are the wire field tags, so renumbering them breaks reading data
        /// serialized earlier.
        /// </summary>
        [ProtoMember(1)] public Guid MatrixId { get; }
        [ProtoMember(2)] public Guid LockId { get; }

        [ProtoMember(3)] public List<MatrixAttributeSurrogate> Items { get; }

        public MatrixAttributeListSurrogate()
        {
            // The serializer adds to this get-only list in place, so a message with no items
            // leaves Items empty rather than null, which the Select below relies on.
            Items = new List<MatrixAttributeSurrogate>();
        }

        public MatrixAttributeListSurrogate(Guid matrixId, Guid lockId, List<MatrixAttributeSurrogate> items)
        {
            MatrixId = matrixId;
            LockId = lockId;

            Items = items;
        }

        public static implicit operator MatrixAttributeListSurrogate(MatrixAttributeList value) => value == null
            ? null
            : new MatrixAttributeListSurrogate(value.MatrixId,
                value.LockId,
                value.Items.Select(i => (MatrixAttributeSurrogate)i).ToList());

        public static implicit operator MatrixAttributeList(MatrixAttributeListSurrogate value) => value == null
            ? null
            : new MatrixAttributeList(value.MatrixId,
                value.LockId,
                value.Items.Select(i => (MatrixAttribute)i).ToList());
    }
}
