/*
 * Links a row of a quotation comparison to a resource, with an optional quoted quantity and a line
 * number. Each Set method returns early when the value is unchanged. Otherwise it assigns the
 * value and raises a fact carrying the project id, this resource and the quotation comparison id,
 * so callers must pass both ids on every change.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public class QuotationComparisonResourceDomainModel : IQuotationComparisonResourceDomainModel
    {
        public QuotationComparisonResourceDomainModel(Guid id, Guid resourceId, decimal? quotedQuantity,
            int lineNumber)
        {
            Id = id;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public Guid Id { get; }

        public Guid ResourceId { get; private set; }

        public decimal? QuotedQuantity { get; private set; }

        public int LineNumber { get; private set; }

        public void SetLinkedResourceId(Guid projectId, Guid resourceId, Guid quotationComparisonId)
        {
            if (resourceId == ResourceId) return;

            ResourceId = resourceId;
            DomainFacts.Raise(new QuotationResourceLinkedIdChanged(projectId, this, quotationComparisonId));
        }

        public void SetQuotedQuantity(Guid projectId, decimal? quantity, Guid quotationComparisonId)
        {
            // This compares nullable decimals: null against null counts as unchanged, while null
            // against 0 counts as a change and raises a fact.
            if (quantity == QuotedQuantity) return;

            QuotedQuantity = quantity;
            DomainFacts.Raise(new QuotationResourceQuotedQuantityChanged(projectId, this, quotationComparisonId));
        }

        public void SetLineNumber(Guid projectId, int lineNumber, Guid quotationComparisonId)
        {
            // Line numbers are not range-checked here, unlike the lines of a cost estimate or a
            // metric sheet.
            if (lineNumber == LineNumber) return;

            LineNumber = lineNumber;
            DomainFacts.Raise(new QuotationResourceLineNumberChanged(projectId, this, quotationComparisonId));
        }
    }
}
