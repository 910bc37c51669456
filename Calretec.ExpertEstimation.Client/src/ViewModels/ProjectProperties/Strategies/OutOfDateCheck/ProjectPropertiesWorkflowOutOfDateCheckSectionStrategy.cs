/*
 * Marks the workflow section as out of date when either read-only setting, for checked or for
 * finished cost estimates, differs between the existing and new models.
 */
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesWorkflowOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesWorkflowClientDataModel>
    {
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.Workflow;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesWorkflowClientDataModel existingSectionModel, ProjectPropertiesWorkflowClientDataModel newSectionModel)
        {
            // The two flags are compared independently; a change to either one is enough, and
            // false is returned only when both are unchanged.
            if (existingSectionModel.CheckCostEstimatesAreReadOnly != newSectionModel.CheckCostEstimatesAreReadOnly)
            {
                return true;
            }
            if (existingSectionModel.FinishedCostEstimatesAreReadOnly != newSectionModel.FinishedCostEstimatesAreReadOnly)
            {
                return true;
            }
            return false;
        }
    }
}
