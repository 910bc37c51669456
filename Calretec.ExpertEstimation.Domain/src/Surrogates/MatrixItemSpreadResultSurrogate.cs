/*
 * Carries a matrix item's spread result, made of the item name and an optional sell rate, through
 * protobuf serialization and converts it to and from the domain MatrixItemSpreadResult, with null
 * mapping to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixItemSpreadResultSurrogate
    {
        [ProtoMember(1)] public string MatrixItemName { get; }
        /// <summary>
        /// Nullable, so a missing sell rate stays null across serialization instead of turning into
        /// zero.
        /// </summary>
        [ProtoMember(2)] public decimal? SellRate { get; }

        public MatrixItemSpreadResultSurrogate()
        {
        }

        public MatrixItemSpreadResultSurrogate(string matrixItemName, decimal? sellRate)
        {
            MatrixItemName = matrixItemName;
            SellRate = sellRate;
        }

        public static implicit operator MatrixItemSpreadResultSurrogate(MatrixItemSpreadResult value) =>
            value == null
                ? null
                : new MatrixItemSpreadResultSurrogate(value.MatrixItemName,
                    value.SellRate);

        public static implicit operator MatrixItemSpreadResult(MatrixItemSpreadResultSurrogate value) => value == null
            ? null
            : new MatrixItemSpreadResult(value.MatrixItemName,
                value.SellRate);
    }
}
