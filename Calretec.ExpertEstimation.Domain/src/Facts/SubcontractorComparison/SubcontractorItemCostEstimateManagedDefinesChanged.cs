/*
 * Sealed fact for a change to the managed defines of one subcontractor item's cost estimate. It
 * names the item by id only, not by the item object.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorItemCostEstimateManagedDefinesChanged : ProjectRelatedFact
    {
        /// <summary>
        /// It derives straight from ProjectRelatedFact and keeps all three ids itself. Type checks
        /// against SubcontractorItemRelatedFact or its bases therefore do not match it, and it has
        /// no SubcontractorItem property.
        /// </summary>
        public SubcontractorItemCostEstimateManagedDefinesChanged(
                Guid projectId,
                Guid subcontractorComparisonId, 
                Guid subcontractorId,
                Guid itemId,
                IManagedDefines managedDefines) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            ManagedDefines = managedDefines;
            ItemId = itemId;
        }
        
        public Guid SubcontractorComparisonId { get; private set; }
        public Guid SubcontractorId { get; private set; }
        public Guid ItemId { get; private set; }

        public IManagedDefines ManagedDefines { get; private set; }
    }


}
