/*
 * Signals that quotation comparisons were imported into the given project, with no further detail.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonsImported : ProjectRelatedFact
    {
        public QuotationComparisonsImported(Guid projectId) : base(projectId)
        {
        }
    }
}
