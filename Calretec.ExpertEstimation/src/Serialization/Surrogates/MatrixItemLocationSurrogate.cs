/*
 * Maps a MatrixItemLocation to two integers, Vertical as member 1 and Horizontal as member 2. It
 * converts back through the location's constructor in the same order, and null maps to null both
 * ways.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class MatrixItemLocationSurrogate
    {
        [ProtoMember(1)] public int Vertical { get; set; }

        [ProtoMember(2)] public int Horizontal { get; set; }

        public static implicit operator MatrixItemLocationSurrogate(MatrixItemLocation value)
        {
            return value == null
                ? null
                : new MatrixItemLocationSurrogate { Vertical = value.Vertical, Horizontal = value.Horizontal };
        }

        public static implicit operator MatrixItemLocation(MatrixItemLocationSurrogate value)
        {
            return value == null ? null : new MatrixItemLocation(value.Vertical, value.Horizontal);
        }
    }
}
