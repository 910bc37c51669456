/*
 * Carries a snapshot of project settings in one message: metadata, resource properties,
 * calculation settings, display formatting and the policy array, each stored exactly as passed to
 * the constructor.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class ProjectPropertiesUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Argument order is metadata, resources, calculation settings, formatting, then policies,
        /// which differs from the order the properties are declared in; every property keeps a
        /// public setter, so a receiver can replace any part after construction.
        /// </summary>
        public ProjectPropertiesUpdatedClientMessage(ProjectMetadataDto projectProperties, ProjectResourcePropertiesDto resourceProperties, ProjectCalulationSettingsDto projectCalulationSettings, ProjectPropertiesDisplayDto projectFormattingProperties, ProjectPolicyDto[] projectPolicies)
        {
            this.ProjectProperties = projectProperties;
            this.ResourceProperties = resourceProperties;
            this.ProjectCalculationSettings = projectCalulationSettings;
            this.ProjectFormattingProperties = projectFormattingProperties;
            this.ProjectPolicies = projectPolicies;
        }

        public ProjectMetadataDto ProjectProperties { get; set; }

        public ProjectPolicyDto[] ProjectPolicies { get; set; }

        public ProjectResourcePropertiesDto ResourceProperties { get; set; }

        public ProjectCalulationSettingsDto ProjectCalculationSettings { get; set; }

        public ProjectPropertiesDisplayDto ProjectFormattingProperties { get; set; }
    }
}
