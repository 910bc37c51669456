/*
 * Declares quoter changes within a project's quotation comparisons: quote details, the selected
 * quoter, confirming that selection, and the selected quoter's resources.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IQuotationComparisonQuoterUpdateDomainService
    {
        UpdateQuotationComparisonQuoteDetailsResponse UpdateQuotationComparisonQuoteDetails(Guid projectId, UpdateQuotationComparisonQuoteDetailsDto data);
        UpdateSelectedQuoterResponse UpdateSelectedQuoter(Guid projectId, Guid quotationComparisonId, Guid quoterId);
        UpdateSelectedQuoterConfirmedResponse UpdateSelectedQuoterConfirmed(Guid projectId, Guid quotationComparisonId, Guid quoterId);
        /// <summary>
        /// Takes both the new and the old resource domain models, plus the previous original quote
        /// lines keyed by resource id, and returns nothing.
        /// </summary>
        void UpdateSelectedQuotersResource(Guid projectId, Guid quotationComparisonId, IQuotationComparisonResourceDomainModel[] newResources, IQuotationComparisonResourceDomainModel[] oldResources, Dictionary<Guid, IQuotationComparisonQuoteLineDomainModel> previousOriginalQuoteLinesByResourceId);
    }
}
