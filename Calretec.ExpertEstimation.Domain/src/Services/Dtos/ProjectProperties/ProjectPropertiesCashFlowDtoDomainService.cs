/*
 * Maps each cash-flow calendar of the project to a CalendarDto, in the same order, and wraps the
 * list in the cash-flow properties dto; a project with no calendars gives an empty list.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesCashFlowDtoDomainService : DomainService, IProjectPropertiesCashFlowDtoDomainService
    {
        public ProjectPropertiesCashFlowDto ToDto(Project project)
        {
            return new ProjectPropertiesCashFlowDto(
                project.CashFlowSettings.Calendars.Select(c => new CalendarDto(c)).ToList()
            );
        }
    }
}
