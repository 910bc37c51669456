/*
 * Wraps the quoter list of a quotation comparison for protobuf-net and converts each quoter to and
 * from QuoterSurrogate. Null gives null in either direction, and a null surrogate list rebuilds as
 * an empty one.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonQuoterListSurrogate
    {
        [ProtoMember(1)]
        public List<QuoterSurrogate> Quoters { get; }

        public QuotationComparisonQuoterListSurrogate()
        {
            Quoters = new List<QuoterSurrogate>();
        }

        public QuotationComparisonQuoterListSurrogate(List<QuoterSurrogate> quoters)
        {
            Quoters = quoters;
        }

        public static implicit operator QuotationComparisonQuoterListSurrogate(QuotationComparisonQuoterList value)
        {
            // Each element is first cast from its interface to the concrete Quoter, so another
            // IQuoter implementation throws InvalidCastException.
            return value == null ? null : new QuotationComparisonQuoterListSurrogate(
                value.Quoters.Select(i => (QuoterSurrogate)(Quoter)i).ToList());
        }

        public static implicit operator QuotationComparisonQuoterList(QuotationComparisonQuoterListSurrogate value)
        {
            // The explicit Select type arguments make the rebuilt list hold IQuoter elements
            // rather than Quoter.
            return value == null ? null : new QuotationComparisonQuoterList(
                (value.Quoters ?? new List<QuoterSurrogate>()).Select<QuoterSurrogate, IQuoter>(i => (Quoter)i).ToList());
        }
    }
}
