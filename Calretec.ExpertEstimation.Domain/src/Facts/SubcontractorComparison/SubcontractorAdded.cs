/*
 * Comparison-level fact for a subcontractor that was added. The project and comparison ids come
 * from the base classes, and this class adds only the subcontractor object.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorAdded : SubcontractorComparisonRelatedFact
    {
        public SubcontractorAdded(Guid projectId, Guid subcontractorComparisonId, ISubcontractor subcontractor)
            : base(projectId, subcontractorComparisonId)
        {
            Subcontractor = subcontractor;
        }

        public ISubcontractor Subcontractor { get; }
    }
}
