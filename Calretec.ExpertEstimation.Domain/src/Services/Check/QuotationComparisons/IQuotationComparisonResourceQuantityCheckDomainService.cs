/*
 * Declares one project-wide check over quotation comparisons, and it returns nothing, so any
 * outcome has to come out as a side effect.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Check.QuotationComparisons
{
    public interface IQuotationComparisonResourceQuantityCheckDomainService
    {
        void CheckProjectComparisonsForMismatchedResourceQuantities(Guid projectId);
    }
}
