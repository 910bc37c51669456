/*
 * Carries a DateTimeOffset as its clock-time ticks plus its offset in seconds, and rebuilds it
 * from those two values.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class DateTimeOffsetSurrogate
    {
        [ProtoMember(1)] public long DateTimeTicks { get; set; }

        /// <summary>
        /// The offset is stored in seconds, e.g. +05:30 becomes 19800. On the way back, the
        /// DateTimeOffset constructor rejects an offset that is not whole minutes or lies outside
        /// ±14 hours.
        /// </summary>
        [ProtoMember(2)] public double OffsetSeconds { get; set; }

        public DateTimeOffsetSurrogate()
        {
        }

        public DateTimeOffsetSurrogate(long dateTimeTicks, double offsetSeconds)
        {
            DateTimeTicks = dateTimeTicks;
            OffsetSeconds = offsetSeconds;
        }

        public static implicit operator DateTimeOffsetSurrogate(DateTimeOffset value)
        {
            return new DateTimeOffsetSurrogate(value.Ticks, value.Offset.TotalSeconds);
        }

        public static implicit operator DateTimeOffset(DateTimeOffsetSurrogate value)
        {
            return new DateTimeOffset(value.DateTimeTicks, TimeSpan.FromSeconds(value.OffsetSeconds));
        }
    }
}
