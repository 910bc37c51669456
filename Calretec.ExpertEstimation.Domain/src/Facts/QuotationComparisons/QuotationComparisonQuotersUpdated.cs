/*
 * Carries the project id, handed to ProjectRelatedFact, and the id of the quotation comparison,
 * which can only be set inside the class.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuotersUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuotersUpdated(Guid projectId, Guid quotationComparisonId) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
        }

        public Guid QuotationComparisonId { get; private set; }
    }
}
