/*
 * Records, by id, which code sets had code flow results calculated for a project; the id array is
 * kept by reference, not copied.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeFlow
{
    public class CodeFlowResultsCalculatedFact : ProjectRelatedFact
    {
        public CodeFlowResultsCalculatedFact(Guid projectId, Guid[] calculatedCodeSetIds) : base(projectId)
        {
            CalculatedCodeSetIds = calculatedCodeSetIds;
        }

        public Guid[] CalculatedCodeSetIds { get; set; }
    }
}
