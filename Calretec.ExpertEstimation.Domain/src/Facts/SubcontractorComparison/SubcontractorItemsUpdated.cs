/*
 * Sealed project fact for a subcontractor whose items were updated. Unlike
 * SubcontractorRelatedFact facts, it also copies the comparison's name and says whether this
 * subcontractor is the one selected.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorItemsUpdated : ProjectRelatedFact
    {
        public Guid SubcontractorComparisonId { get; }

        public string SubcontractorComparisonName { get; }

        public bool IsSelectedSubcontractor { get; }

        public ISubcontractor Subcontractor { get; }
        
        /// <summary>
        /// Parameters are assigned in a different order from the one they are declared in. None are
        /// checked, so a null subcontractor or name is kept as given.
        /// </summary>
        public SubcontractorItemsUpdated(Guid projectId, Guid subcontractorComparisonId, string subcontractorComparisonName, ISubcontractor subcontractor, bool isSelectedSubcontractor) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorComparisonName = subcontractorComparisonName;
            Subcontractor = subcontractor;
            IsSelectedSubcontractor = isSelectedSubcontractor;
        }
    }
}
