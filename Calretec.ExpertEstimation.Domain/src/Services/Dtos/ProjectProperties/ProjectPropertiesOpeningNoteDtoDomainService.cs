/*
 * Passes the project's opening note and its has-opening-note flag to the opening-note dto as they
 * are; nothing here checks that the two agree.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesOpeningNoteDtoDomainService : DomainService, IProjectPropertiesOpeningNoteDtoDomainService
    {
        public ProjectPropertiesOpeningNoteDto ToDto(Project project)
        {
            return new ProjectPropertiesOpeningNoteDto(project.OpeningNote, project.HasOpeningNote);
        }
    }
}
