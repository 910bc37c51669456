/*
 * Carries a nullable DateTimeOffset as clock-time ticks, offset in seconds and an IsNull flag,
 * with implicit conversions both ways. The flag is what separates null from a real value whose
 * ticks and offset are zero.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class NullableDateTimeOffsetSurrogate
    {
        [ProtoMember(1)] public long DateTimeTicks { get; set; }

        [ProtoMember(2)] public double OffsetSeconds { get; set; }

        [ProtoMember(3)] public bool IsNull { get; set; }

        public NullableDateTimeOffsetSurrogate()
        {
        }

        /// <summary>
        /// Used for the null case only. Ticks and offset keep their default of zero.
        /// </summary>
        public NullableDateTimeOffsetSurrogate(bool isNull)
        {
            IsNull = isNull;
        }

        public NullableDateTimeOffsetSurrogate(long dateTimeTicks, double offsetSeconds)
        {
            DateTimeTicks = dateTimeTicks;
            OffsetSeconds = offsetSeconds;
            IsNull = false;
        }

        public static implicit operator NullableDateTimeOffsetSurrogate(DateTimeOffset? value)
        {
            return !value.HasValue
                ? new NullableDateTimeOffsetSurrogate(true)
                : new NullableDateTimeOffsetSurrogate(value.Value.Ticks, value.Value.Offset.TotalSeconds);
        }

        public static implicit operator DateTimeOffset?(NullableDateTimeOffsetSurrogate value)
        {
            // A null surrogate is treated the same as one flagged IsNull.
            return value == null || value.IsNull
                ? (DateTimeOffset?) null
                : new DateTimeOffset(value.DateTimeTicks, TimeSpan.FromSeconds(value.OffsetSeconds));
        }
    }
}
