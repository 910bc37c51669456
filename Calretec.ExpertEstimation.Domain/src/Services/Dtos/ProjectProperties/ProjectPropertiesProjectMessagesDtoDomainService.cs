/*
 * Makes one dto for each message type in the supplied configuration. Each dto holds the type's
 * name, display name, description, default level and heading, plus the level currently in force
 * for this project. When the project defines no level for a type, the default level is used as the
 * current one.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesProjectMessagesDtoDomainService : DomainService, IProjectPropertiesProjectMessagesDtoDomainService
    {
        public ProjectPropertiesProjectMessagesDto ToDto(Project project, Dictionary<string, ProjectMessageLevelConfiguration> allProjectMessageTypes)
        {
            return new ProjectPropertiesProjectMessagesDto(
                allProjectMessageTypes.Keys.Select(pmt => new ProjectPropertiesProjectMessageDto(
                    allProjectMessageTypes[pmt].Name,
                    allProjectMessageTypes[pmt].DisplayName,
                    allProjectMessageTypes[pmt].Description,
                    project.ProjectMessageSettings.ProjectMessageDefinedLevels.ContainsKey(pmt)
                        ? project.ProjectMessageSettings.ProjectMessageDefinedLevels[pmt]
                        : allProjectMessageTypes[pmt].Level,
                    allProjectMessageTypes[pmt].Level,
                    allProjectMessageTypes[pmt].Heading
                )).ToList()
            );
        }
    }
}
