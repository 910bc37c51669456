/*
 * Converts a matrix's spread results, meaning its id, name and list of per-item results, to a
 * protobuf-net contract and back. Both implicit operators map null to null and convert each item
 * result through the item surrogate's operators, keeping list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixSpreadResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid MatrixId { get; }

        [ProtoMember(2)]
        public string MatrixName { get; }

        [ProtoMember(3)]
        public List<MatrixItemSpreadResultSurrogate> ItemResults { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps ItemResults non-null
        /// when a message has no items, since an empty list is written as nothing.
        /// </summary>
        public MatrixSpreadResultsSurrogate()
        {
            ItemResults = new List<MatrixItemSpreadResultSurrogate>();
        }

        public MatrixSpreadResultsSurrogate(Guid matrixId, string matrixName, List<MatrixItemSpreadResultSurrogate> itemResults)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
            ItemResults = itemResults;
        }

        public static implicit operator MatrixSpreadResultsSurrogate(MatrixSpreadResults value)
        {
            // A null ItemResults on the entity is treated as empty in this direction too, so the
            // surrogate never holds a null list.
            return value == null ? null : new MatrixSpreadResultsSurrogate(
                value.MatrixId,
                value.MatrixName,
                (value.ItemResults ?? Enumerable.Empty<MatrixItemSpreadResult>()).Select(i => (MatrixItemSpreadResultSurrogate)i).ToList());
        }

        public static implicit operator MatrixSpreadResults(MatrixSpreadResultsSurrogate value)
        {
            // Each stored item is converted back in order, and a missing list yields results with
            // no items.
            return value == null ? null : new MatrixSpreadResults(
                value.MatrixId,
                value.MatrixName,
                (value.ItemResults ?? new List<MatrixItemSpreadResultSurrogate>()).Select(i => (MatrixItemSpreadResult)i).ToList());
        }
    }
}
