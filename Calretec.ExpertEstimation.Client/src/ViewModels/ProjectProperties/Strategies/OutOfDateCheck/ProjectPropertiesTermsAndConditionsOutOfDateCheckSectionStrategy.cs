/*
 * Treats the terms and conditions section as out of date exactly when its TermsAndConditions value
 * differs between the existing and new models.
 */
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesTermsAndConditionsOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesTermsAndConditionsClientDataModel>
    {
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.TermsAndConditions;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesTermsAndConditionsClientDataModel existingSectionModel, ProjectPropertiesTermsAndConditionsClientDataModel newSectionModel)
        {
            // Only this one value is compared, so the result is the inequality itself with no
            // further checks.
            return existingSectionModel.TermsAndConditions != newSectionModel.TermsAndConditions;
        }
    }
}
