/*
 * The project-properties section holding the list of project message types with their chosen
 * levels. Section always reports ProjectMessages. The list is stored as given, not copied, so a
 * caller's changes to it are seen here.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesProjectMessagesClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesProjectMessagesClientDataModel(
            List<ProjectPropertiesProjectMessageClientDataModel> projectMessageDefinedLevels)
        {
            ProjectMessageDefinedLevels = projectMessageDefinedLevels;
        }

        public List<ProjectPropertiesProjectMessageClientDataModel> ProjectMessageDefinedLevels { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectMessages;
    }
}
