/*
 * Carries a batch of quotation comparison resource models that were created, with the project id
 * passed to ProjectRelatedFact and the comparison id they belong to.
 */
using System;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationResources
{
    public class QuotationResourcesCreated : ProjectRelatedFact
    {
        public QuotationResourcesCreated
        (
            Guid projectId,
            Guid quotationComparisonId,
            IQuotationComparisonResourceDomainModel[] quotationResources
        ) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            QuotationResources = quotationResources;
        }

        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// The caller's array is stored as given, not copied, and null or empty arrays are
        /// accepted.
        /// </summary>
        public IQuotationComparisonResourceDomainModel[] QuotationResources { get; set; }
    }
}
