/*
 * Value-like key for a matrix cell. Equals and GetHashCode agree, so equal locations collide in
 * dictionaries and sets. Private setters keep a location unchanged after construction.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    /// The cell of a matrix item: its vertical (row) and horizontal (column) position. Equal when
    /// both positions are equal. Protobuf-net writes it through MatrixItemLocationSurrogate.
    /// </summary>
    [DataContract]
    [ProtoContract(Surrogate = typeof(MatrixItemLocationSurrogate))]
    public sealed class MatrixItemLocation : IEquatable<MatrixItemLocation>
    {
        public MatrixItemLocation(int vertical, int horizontal)
        {
            Vertical = vertical;
            Horizontal = horizontal;
        }

        [DataMember]
        public int Vertical { get; private set; }

        [DataMember]
        public int Horizontal { get; private set; }

        /// <summary>
        /// Only Equals compares by value. The type declares no == operator, so == still compares
        /// references.
        /// </summary>
        public bool Equals(MatrixItemLocation other)
        {
            // A null argument returns false. Otherwise both coordinates must match.
            return other is not null && Vertical == other.Vertical && Horizontal == other.Horizontal;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a MatrixItemLocation becomes null through "as" and so
            // compares unequal.
            return Equals(obj as MatrixItemLocation);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // For example, (1,2) gives 397 ^ 2 = 399, while (2,1) gives 794 ^ 1 = 795, so
                // swapped coordinates usually hash apart. Unchecked lets a large Vertical wrap
                // instead of throwing.
                return (Vertical * 397) ^ Horizontal;
            }
        }

        public override string ToString()
        {
            // The row comes first, so (3,5) prints as "3,5".
            return $"{Vertical},{Horizontal}";
        }
    }
}
