/*
 * Sealed comparison-level fact for a replaced item list. It keeps both the new items and the
 * original items, so a consumer can compare or restore them.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorComparisonItemsChanged : SubcontractorComparisonRelatedFact
    {
        public SubcontractorComparisonItemsChanged(Guid projectId, Guid subcontractorComparisonId,
                                                   ISubcontractorComparisonItem[] newItems,
                                                   ISubcontractorComparisonItem[] originalItems) : base(projectId, subcontractorComparisonId)
        {
            NewItems = newItems;
            OriginalItems = originalItems;
        }

        /// <summary>
        /// Both arrays are stored by reference. The constructor does not require them to be
        /// non-null or of equal length.
        /// </summary>
        public ISubcontractorComparisonItem[] NewItems { get; }
        public ISubcontractorComparisonItem[] OriginalItems { get; }
    }
}
