/*
 * Carries an ARGB colour as four bytes plus an IsNull flag, so WPF Color and Color? values can
 * pass through both serializers; implicit conversions go in both directions.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Formatting
{
    [ProtoContract]
    [DataContract]
    public class SerializableColor
    {
        [ProtoMember(1)]
        [DataMember]
        public byte A { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public byte R { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public byte G { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public byte B { get; set; }

        /// <summary>
        /// Only the nullable conversions read IsNull. The non-nullable conversion returns the
        /// stored bytes, which default to 0,0,0,0, i.e. transparent black.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public bool IsNull { get; set; }

        public static implicit operator SerializableColor(System.Windows.Media.Color value) => new SerializableColor() { A = value.A, R = value.R, G = value.G, B = value.B };

        /// <summary>
        /// A null argument throws here because value is dereferenced without a check.
        /// </summary>
        public static implicit operator System.Windows.Media.Color(SerializableColor value) => System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B);

        /// <summary>
        /// A null Color? becomes an instance with IsNull true and zero bytes, not a null reference,
        /// so it is carried as an explicit marker.
        /// </summary>
        public static implicit operator SerializableColor(System.Windows.Media.Color? value)
        {
            if (value is null)
            {
                return new SerializableColor { IsNull = true };
            }
            return new SerializableColor() { A = value.Value.A, R = value.Value.R, G = value.Value.G, B = value.Value.B };
        }

        /// <summary>
        /// A null reference and an IsNull instance both map back to null. Otherwise A=255, R=0,
        /// G=128, B=0 rebuilds opaque #FF008000.
        /// </summary>
        public static implicit operator System.Windows.Media.Color?(SerializableColor value)
        {
            if (value is null || value.IsNull)
            {
                return null;
            }
            return System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B);
        }
    }
}
