/*
 * Reports a changed modified date through the project result object, carrying no separate project
 * id of its own.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectModifiedDateChanged : IFact
    {
        public ProjectModifiedDateChanged(ProjectResult projectResult)
        {
            ProjectResult = projectResult;
        }

        public ProjectResult ProjectResult { get; set; }
    }
}
