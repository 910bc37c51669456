using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Null converts to null both ways; MatrixName is field 1 and MatrixItemName field 2, and these
    /// numbers must stay stable.
    /// </summary>
    [ProtoContract]
    public class MatrixItemIdentifierSurrogate
    {
        [ProtoMember(1)] public string MatrixName { get; set; }

        [ProtoMember(2)] public string MatrixItemName { get; set; }

        public static implicit operator MatrixItemIdentifierSurrogate(MatrixItemIdentifier value)
        {
            return value == null
                ? null
                : new MatrixItemIdentifierSurrogate { MatrixName = value.MatrixName, MatrixItemName = value.MatrixItemName };
        }

        public static implicit operator MatrixItemIdentifier(MatrixItemIdentifierSurrogate value)
        {
            return value == null ? null : new MatrixItemIdentifier(value.MatrixName, value.MatrixItemName);
        }

        /// <summary>
        /// Equal when both names are equal, so surrogates can key the dictionaries they stand in for.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is MatrixItemIdentifierSurrogate other
                   && string.Equals(MatrixName, other.MatrixName, System.StringComparison.Ordinal)
                   && string.Equals(MatrixItemName, other.MatrixItemName, System.StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((MatrixName?.GetHashCode() ?? 0) * 397) ^ (MatrixItemName?.GetHashCode() ?? 0);
            }
        }
    }
}
