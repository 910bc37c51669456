/*
 * Get-only project fact that holds an attribute id and its new sort order. The constructor does
 * not check the order's range.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    public class TakeOffAttributeSortOrderChanged : ProjectRelatedFact
    {
        public TakeOffAttributeSortOrderChanged(Guid projectId, Guid takeOffAttributeId, int sortOrder) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            SortOrder = sortOrder;
        }

        public Guid TakeOffAttributeId { get; }
        public int SortOrder { get; }
    }
}
