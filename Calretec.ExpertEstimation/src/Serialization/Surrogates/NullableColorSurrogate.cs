/*
 * Carries a nullable WPF Color over protobuf as ARGB bytes plus an IsNull flag. The flag is needed
 * because the bytes alone cannot tell a missing colour from a transparent black one.
 */
using System.Windows.Media;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class NullableColorSurrogate
    {
        [ProtoMember(1)] public byte A { get; set; }

        [ProtoMember(2)] public byte R { get; set; }

        [ProtoMember(3)] public byte G { get; set; }

        [ProtoMember(4)] public byte B { get; set; }

        [ProtoMember(5)] public bool IsNull { get; set; }

        public static implicit operator NullableColorSurrogate(Color? value)
        {
            return !value.HasValue
                ? new NullableColorSurrogate { IsNull = true }
                : new NullableColorSurrogate { A = value.Value.A, B = value.Value.B, R = value.Value.R, G = value.Value.G };
        }

        public static implicit operator Color?(NullableColorSurrogate value)
        {
            // A missing surrogate and one flagged IsNull both come back as null. Otherwise the
            // stored bytes are used.
            return value == null || value.IsNull
                ? (Color?) null
                : Color.FromArgb(value.A, value.R, value.G, value.B);
        }
    }
}
