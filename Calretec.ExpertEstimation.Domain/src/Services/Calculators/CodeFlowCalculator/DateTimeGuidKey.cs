/*
 * A value-equality key made of a date's tick count and a Guid, for use in hash-based collections.
 * Two keys are equal when both the ticks and the id match. DateTimeKind plays no part because only
 * the ticks are kept.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    public class DateTimeGuidKey
    {
        public DateTimeGuidKey(DateTime date, Guid id)
        {
            DateTicks = date.Ticks;
            Id = id;
        }

        public long DateTicks { get; }

        public Guid Id { get; }

        public override bool Equals(object obj)
        {
            // Null or any other type compares as unequal, since the type check fails for them.
            if (!(obj is DateTimeGuidKey))
                return false;

            return DateTicks == ((DateTimeGuidKey)obj).DateTicks && Id == ((DateTimeGuidKey)obj).Id;
        }

        public override int GetHashCode()
        {
            // The hash XORs the hashes of the two parts, so keys that are equal always hash alike.
            return DateTicks.GetHashCode() ^ Id.GetHashCode();
        }
    }
}
