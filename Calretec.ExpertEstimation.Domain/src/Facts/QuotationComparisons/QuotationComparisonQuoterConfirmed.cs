/*
 * Carries the project id, handed to ProjectRelatedFact, and only a quote id as a Guid, not the
 * quoter itself.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterConfirmed: ProjectRelatedFact
    {
        public QuotationComparisonQuoterConfirmed(Guid projectId, Guid quoteId) : base(projectId)
        {
            QuoteId = quoteId;
        }

        public Guid QuoteId { get; set; }
    }
}
