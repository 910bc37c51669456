/*
 * Maps a ProgressClaimDate, a date with a comment, to and from a protobuf-net surrogate. Both
 * implicit operators copy the two values directly and convert null to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProgressClaimDateSurrogate
    {
        /// <summary>
        /// The DateTime is copied unchanged in both directions; these operators do no conversion of
        /// its kind or time zone.
        /// </summary>
        [ProtoMember(1)]
        public DateTime Date { get; }

        [ProtoMember(2)]
        public string Comment { get; }
        
        public ProgressClaimDateSurrogate()
        {
        }

        public ProgressClaimDateSurrogate(DateTime date, string comment)
        {
            Date = date;
            Comment = comment;
        }

        public static implicit operator ProgressClaimDateSurrogate(ProgressClaimDate value)
        {
            return value != null
                ? new ProgressClaimDateSurrogate(value.Date, value.Comment)
                : null;
        }

        public static implicit operator ProgressClaimDate(ProgressClaimDateSurrogate value)
        {
            return value != null
                ? new ProgressClaimDate(value.Date, value.Comment)
                : null;
        }
    }
}
