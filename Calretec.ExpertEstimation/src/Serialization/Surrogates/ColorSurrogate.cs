/*
 * Carries a WPF Color over protobuf as its four ARGB bytes, with implicit conversions both ways.
 * Member numbers 1 to 4 fix the wire layout, so renumbering them breaks reading data written
 * earlier.
 */
using System.Windows.Media;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class ColorSurrogate
    {
        [ProtoMember(1)] public byte A { get; set; }

        [ProtoMember(2)] public byte R { get; set; }

        [ProtoMember(3)] public byte G { get; set; }

        [ProtoMember(4)] public byte B { get; set; }

        public static implicit operator ColorSurrogate(Color value)
        {
            return new ColorSurrogate { A = value.A, B = value.B, R = value.R, G = value.G };
        }

        public static implicit operator Color(ColorSurrogate value)
        {
            return Color.FromArgb(value.A, value.R, value.G, value.B);
        }
    }
}
