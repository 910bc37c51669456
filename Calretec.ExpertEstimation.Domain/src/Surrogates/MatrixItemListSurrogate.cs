/*
 * Carries a matrix's item list through protobuf serialization and converts it to and from the
 * domain MatrixItemList. MatrixId and LockId are copied, null maps to null, and each item is
 * converted by MatrixItemSurrogate into a newly built list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixItemListSurrogate
    {
        [ProtoMember(1)] public Guid MatrixId { get; }
        [ProtoMember(2)] public Guid LockId { get; }

        [ProtoMember(3)] public List<MatrixItemSurrogate> Items { get; }

        public MatrixItemListSurrogate()
        {
            // Kept non-null because the serializer adds items to this list in place; an empty
            // message then yields an empty list that the conversions can enumerate.
            Items = new List<MatrixItemSurrogate>();
        }

        public MatrixItemListSurrogate(Guid matrixId, Guid lockId, List<MatrixItemSurrogate> items)
        {
            MatrixId = matrixId;
            LockId = lockId;

            Items = items;
        }

        public static implicit operator MatrixItemListSurrogate(MatrixItemList value) => value == null
            ? null
            : new MatrixItemListSurrogate(value.MatrixId,
                value.LockId,
                value.Items.Select(i => (MatrixItemSurrogate)i).ToList());

        public static implicit operator MatrixItemList(MatrixItemListSurrogate value) => value == null
            ? null
            : new MatrixItemList(value.MatrixId,
                value.LockId,
                value.Items.Select(i => (MatrixItem)i).ToList());
    }
}
