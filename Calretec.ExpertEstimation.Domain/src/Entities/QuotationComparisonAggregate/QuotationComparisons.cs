/*
 * Holds the quotation comparisons belonging to one project, with the project id passed to the base
 * aggregate. The list can be filled at construction and later swapped as a whole by
 * ReplaceQuotationComparisons. No single-item add or remove exists here.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonsSurrogate))]
    public class QuotationComparisons : OneToOneAggregateOfAProject, IGetPersisted
    {
        public QuotationComparisons()
        {
        }

        public QuotationComparisons(Guid projectId)
            : base(projectId)
        {
        }

        public QuotationComparisons(Guid projectId, IEnumerable<QuotationComparison> comparisons)
            : this(projectId)
        {
            // A null comparisons argument gives an aggregate with an empty list rather than
            // failing.
            if (comparisons != null)
            {
                _comparisons.AddRange(comparisons);
            }
        }

        private readonly List<IQuotationComparison> _comparisons = new List<IQuotationComparison>();
        public IEnumerable<IQuotationComparison> Comparisons => _comparisons;

        public void ReplaceQuotationComparisons(IQuotationComparison[] quotationComparisons)
        {
            // Clearing first means a null argument empties the list; for example, replacing three
            // comparisons with null leaves none.
            _comparisons.Clear();

            if (quotationComparisons != null)
            {
                _comparisons.AddRange(quotationComparisons);
            }
        }
    }
}
