/*
 * Carries a scope Guid for the base, the QuotationComparisonResourceDto array that was
 * auto-created and a SetResourceOnExisting flag, both publicly settable.
 */
using Calretec.ExpertEstimation.Dtos.Quotations;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class ResourcesAutoCreatedByQuotationComparisonClientMessage : ScopedClientMessageBase
    {
        public QuotationComparisonResourceDto[] CreatedResources { get; set; }
        /// <summary>
        /// As with CreatedResources, any handler can reassign this after construction, so handlers
        /// that run later may see a changed value.
        /// </summary>
        public bool SetResourceOnExisting { get; set; }

        public ResourcesAutoCreatedByQuotationComparisonClientMessage(Guid scopeId, QuotationComparisonResourceDto[] createdResources, bool setResourceOnExisting) : base(scopeId)
        {
            CreatedResources = createdResources;
            SetResourceOnExisting = setResourceOnExisting;
        }
    }
}
