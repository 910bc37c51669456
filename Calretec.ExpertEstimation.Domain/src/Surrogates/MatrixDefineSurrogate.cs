/*
 * Carries one matrix define, a named decimal value with a description and sort order, through
 * protobuf serialization and converts it to and from the domain MatrixDefine, with null mapping to
 * null.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixDefineSurrogate
    {
        /// <summary>
        /// Unlike the other per-item surrogates there is no Id member, so a define is serialized
        /// without an identity of its own.
        /// </summary>
        [ProtoMember(1)] public Guid MatrixId { get; }
        [ProtoMember(2)] public string Name { get; }
        [ProtoMember(3)] public string Description { get; }
        /// <summary>
        /// Written as decimal so the value keeps its calvetro precision.
        /// </summary>
        [ProtoMember(4)] public decimal Value { get; }
        [ProtoMember(5)] public int SortOrder { get; }

        public MatrixDefineSurrogate()
        {
        }

        public MatrixDefineSurrogate(Guid matrixId, string name, string description, decimal value, int sortOrder)
        {
            MatrixId = matrixId;
            Name = name;
            Description = description;
            Value = value;
            SortOrder = sortOrder;
        }

        public static implicit operator MatrixDefineSurrogate(MatrixDefine value) => value == null
            ? null
            : new MatrixDefineSurrogate(value.MatrixId, value.Name, value.Description, value.Value, value.SortOrder);

        /// <summary>
        /// The domain define is rebuilt from these five serialized members alone, all passed
        /// through its constructor.
        /// </summary>
        public static implicit operator MatrixDefine(MatrixDefineSurrogate value) => value == null
            ? null
            : new MatrixDefine(value.MatrixId, value.Name, value.Description, value.Value, value.SortOrder);
    }
}
