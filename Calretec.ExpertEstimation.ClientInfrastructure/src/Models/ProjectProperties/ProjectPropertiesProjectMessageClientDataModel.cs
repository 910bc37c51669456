/*
 * Describes one project message type as edited in project properties: its name, display name,
 * description, the level currently chosen, the default level and the heading it falls under. It
 * has no Section of its own; the project messages section model holds these in a list.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesProjectMessageClientDataModel
    {
        public ProjectPropertiesProjectMessageClientDataModel(string name, string displayName, string description,
            ProjectMessageLevel currentLevel, ProjectMessageLevel defaultLevel, ProjectMessageHeading heading)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            CurrentLevel = currentLevel;
            DefaultLevel = defaultLevel;
            Heading = heading;
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public ProjectMessageLevel CurrentLevel { get; set; }

        /// <summary>
        /// Kept alongside CurrentLevel; the two may differ.
        /// </summary>
        public ProjectMessageLevel DefaultLevel { get; set; }

        public ProjectMessageHeading Heading { get; set; }
    }
}
