/*
 * Sealed fact for a change to a subcontractor's independent cost estimate managed defines. It
 * derives from ProjectRelatedFact, not SubcontractorRelatedFact, and stores the comparison id and
 * subcontractor id itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorIndependentCostEstimateManagedDefinesChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Because of that base, code that tests a fact against SubcontractorRelatedFact does not
        /// match this type, even though it carries the same ids.
        /// </summary>
        public SubcontractorIndependentCostEstimateManagedDefinesChanged(Guid projectId, 
                                                                         Guid subcontractorComparisonId, 
                                                                         Guid subcontractorId, 
                                                                         IManagedDefines managedDefines) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            ManagedDefines = managedDefines;
        }

        public Guid SubcontractorComparisonId { get; private set; }
        public Guid SubcontractorId { get; private set; }

        public IManagedDefines ManagedDefines { get; private set; }
    }
}
