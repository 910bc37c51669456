/*
 * Carries a matrix's defines through protobuf serialization and converts them to and from the
 * domain MatrixDefineList, copying MatrixId and LockId and converting each define through
 * MatrixDefineSurrogate into a new list; null maps to null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixDefineListSurrogate
    {
        [ProtoMember(1)] public Guid MatrixId { get; }
        [ProtoMember(2)] public Guid LockId { get; }

        [ProtoMember(3)] public List<MatrixDefineSurrogate> Items { get; }

        public MatrixDefineListSurrogate()
        {
            // Starting with an empty list keeps Items non-null when a message carries no defines,
            // since the serializer adds to this get-only list in place.
            Items = new List<MatrixDefineSurrogate>();
        }

        public MatrixDefineListSurrogate(Guid matrixId, Guid lockId, List<MatrixDefineSurrogate> items)
        {
            MatrixId = matrixId;
            LockId = lockId;

            Items = items;
        }

        public static implicit operator MatrixDefineListSurrogate(MatrixDefineList value) => value == null
            ? null
            : new MatrixDefineListSurrogate(value.MatrixId, value.LockId,
                value.Items.Select(i => (MatrixDefineSurrogate)i).ToList());

        public static implicit operator MatrixDefineList(MatrixDefineListSurrogate value) => value == null
            ? null
            : new MatrixDefineList(value.MatrixId,
                value.LockId,
                value.Items.Select(i => (MatrixDefine)i).ToList());
    }
}
