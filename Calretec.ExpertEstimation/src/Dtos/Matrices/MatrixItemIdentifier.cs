using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    /// Names one matrix item by the name of its matrix and its own name. Two identifiers are equal
    /// when both names are equal (ordinal), so it can key dictionaries and sets. Protobuf-net writes
    /// it through MatrixItemIdentifierSurrogate.
    /// </summary>
    [DataContract]
    [ProtoContract(Surrogate = typeof(MatrixItemIdentifierSurrogate))]
    public sealed class MatrixItemIdentifier : IEquatable<MatrixItemIdentifier>
    {
        public MatrixItemIdentifier(string matrixName, string matrixItemName)
        {
            MatrixName = matrixName;
            MatrixItemName = matrixItemName;
        }

        [DataMember]
        public string MatrixName { get; private set; }

        [DataMember]
        public string MatrixItemName { get; private set; }

        public bool Equals(MatrixItemIdentifier other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other)
                   || string.Equals(MatrixName, other.MatrixName, StringComparison.Ordinal)
                   && string.Equals(MatrixItemName, other.MatrixItemName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MatrixItemIdentifier);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((MatrixName?.GetHashCode() ?? 0) * 397) ^ (MatrixItemName?.GetHashCode() ?? 0);
            }
        }

        public static bool operator ==(MatrixItemIdentifier left, MatrixItemIdentifier right)
        {
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(MatrixItemIdentifier left, MatrixItemIdentifier right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The form the user sees and types: matrix name, a dot, item name.
        /// </summary>
        public override string ToString()
        {
            return $"{MatrixName}.{MatrixItemName}";
        }
    }
}
