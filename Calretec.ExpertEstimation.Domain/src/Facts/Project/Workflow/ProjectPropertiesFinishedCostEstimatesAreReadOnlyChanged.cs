/*
 * Reports a new value of the project property FinishedCostEstimatesAreReadOnly; the flag is set
 * once in the constructor and cannot be changed afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project.Workflow
{
    public class ProjectPropertiesFinishedCostEstimatesAreReadOnlyChanged : ProjectRelatedFact
    {
        public bool FinishedCostEstimatesAreReadOnly { get; }

        public ProjectPropertiesFinishedCostEstimatesAreReadOnlyChanged(Guid projectId, bool finishedCostEstimatesAreReadOnly) : base(projectId)
        {
            FinishedCostEstimatesAreReadOnly = finishedCostEstimatesAreReadOnly;
        }
    }
}
