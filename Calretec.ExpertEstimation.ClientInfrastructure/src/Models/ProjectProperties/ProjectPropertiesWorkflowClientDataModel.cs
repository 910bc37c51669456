/*
 * The project-properties section for workflow: two independent flags that make cost estimates
 * read-only when they are at the check stage or finished. Section always reports ProjectWorkflow.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesWorkflowClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesWorkflowClientDataModel(
            bool checkCostEstimatesAreReadOnly,
            bool finishedCostEstimatesAreReadOnly
        )
        {
            CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
            FinishedCostEstimatesAreReadOnly = finishedCostEstimatesAreReadOnly;
        }

        public bool CheckCostEstimatesAreReadOnly { get; set; }

        public bool FinishedCostEstimatesAreReadOnly { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectWorkflow;
    }
}
