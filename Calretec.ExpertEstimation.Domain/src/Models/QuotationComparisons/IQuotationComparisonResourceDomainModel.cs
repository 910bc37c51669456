/*
 * A resource in a quotation comparison with a linked resource id, an optional quoted quantity and
 * a line number; every setter takes the project and comparison ids.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonResourceDomainModel : IIdentifiable
    {
        Guid ResourceId { get; }
        decimal? QuotedQuantity { get; }
        int LineNumber { get; }

        void SetLinkedResourceId(Guid projectId, Guid resourceId, Guid quotationComparisonId);
        void SetQuotedQuantity(Guid projectId, decimal? quantity, Guid quotationComparisonId);
        void SetLineNumber(Guid projectId, int lineNumber, Guid quotationComparisonId);
    }
}
