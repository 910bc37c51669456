/*
 * Carries the project id, handed to ProjectRelatedFact, and the IQuoter passed in, stored as given
 * behind a public setter.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterAdded : ProjectRelatedFact
    {
        public QuotationComparisonQuoterAdded(Guid projectId, IQuoter quoter) : base(projectId)
        {
            Quoter = quoter;
        }

        public IQuoter Quoter { get; set; }
    }
}
