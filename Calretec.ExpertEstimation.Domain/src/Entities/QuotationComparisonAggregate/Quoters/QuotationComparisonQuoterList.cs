/*
 * Wraps the quoters attached to a comparison behind a read-only enumerable.
 */
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonQuoterListSurrogate))]
    public class QuotationComparisonQuoterList : IQuotationComparisonQuoterList
    {
        public QuotationComparisonQuoterList()
        {
            _quoters = new List<IQuoter>();
        }

        public QuotationComparisonQuoterList(IEnumerable<IQuoter> quoters)
        {
            // The sequence is copied, so the wrapper does not follow later changes to the caller's
            // collection. A null argument makes the List constructor throw ArgumentNullException.
            _quoters = new List<IQuoter>(quoters);
        }

        private readonly List<IQuoter> _quoters;
        /// <summary>
        /// Callers get an IEnumerable view only; this class has no add or remove.
        /// </summary>
        public IEnumerable<IQuoter> Quoters => _quoters;
    }
}
