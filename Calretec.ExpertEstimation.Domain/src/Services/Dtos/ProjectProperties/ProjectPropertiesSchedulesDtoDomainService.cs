using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesSchedulesDtoDomainService : DomainService, IProjectPropertiesSchedulesDtoDomainService
    {
        public ProjectPropertiesSchedulesDto ToDto(Project project)
        {
            return new ProjectPropertiesSchedulesDto(
                project.ProjectUserColumns.ScheduleUserColumns.Select(i => new ProjectUserColumnDto(i)).ToList()
            );
        }
    }
}
