/*
 * Reports a new value of the project property CheckCostEstimatesAreReadOnly; the flag is set once
 * in the constructor and can only be read afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project.Workflow
{
    public class ProjectPropertiesCheckCostEstimatesAreReadOnlyChanged : ProjectRelatedFact
    {
        public bool CheckCostEstimatesAreReadOnly { get; }

        public ProjectPropertiesCheckCostEstimatesAreReadOnlyChanged(Guid projectId, bool checkCostEstimatesAreReadOnly) : base(projectId)
        {
            CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
        }
    }
}
