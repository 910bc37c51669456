/*
 * Maps a project's escalation settings into a project properties DTO. The DTO holds the project's
 * escalation-enabled flag and, for each resource type, the dated percentage changes with their
 * comments.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesEscalationDtoDomainService : DomainService, IProjectPropertiesEscalationDtoDomainService
    {
        public ProjectPropertiesEscalationDto ToDto(Project project)
        {
            // Each entry of ResourceTypeOptions keeps its key and gets a new array of
            // ResourceTypeEscalationOptionsDto, one per option in the same order, carrying date,
            // percent change and comment. A key with no options maps to an empty array, and a
            // repeated key would make ToDictionary throw.
            ProjectPropertiesEscalationDto newDto = new ProjectPropertiesEscalationDto
                                         {
                                             IsEscalationEnabled = project.EscalationOptions.IsEscalationEnabled,
                                             ResourceTypeEscalationOptions = project.EscalationOptions.ResourceTypeOptions
                                                                                     .ToDictionary(
                                                                                         kvp => kvp.Key,
                                                                                         kvp => kvp.Value.Select(o => new ResourceTypeEscalationOptionsDto
                                                                                                                      {
                                                                                                                          Date = o.Date,
                                                                                                                          PercentChange = o.PercentChange,
                                                                                                                          Comment = o.Comment
                                                                                                                      }).ToArray())
                                         };
            return newDto;
        }
    }
}
