/*
 * The project-properties section holding the terms and conditions text. Section always reports
 * TermsAndConditions. The text is stored as given.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesTermsAndConditionsClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesTermsAndConditionsClientDataModel(string termsAndConditions)
        {
            TermsAndConditions = termsAndConditions;
        }

        public string TermsAndConditions { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.TermsAndConditions;
    }
}
