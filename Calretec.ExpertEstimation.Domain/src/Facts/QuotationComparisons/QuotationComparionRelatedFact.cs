/*
 * Carries the project id, handed to ProjectRelatedFact, and the whole QuotationComparison entity
 * passed in. The class is not abstract, so it can be raised directly as well as subclassed.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparionRelatedFact: ProjectRelatedFact
    {
        public QuotationComparionRelatedFact(Guid projectId, QuotationComparison quotationComparison) : base(projectId)
        {
            QuotationComparison = quotationComparison;
        }

        public QuotationComparison QuotationComparison { get; set; }
    }
}
