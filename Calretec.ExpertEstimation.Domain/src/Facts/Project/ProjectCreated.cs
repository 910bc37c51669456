/*
 * Announces a newly created project, carrying both the project aggregate and its project result;
 * the result cannot be replaced after construction, while the project property can.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectCreated : IFact
    {
        public ProjectCreated(Entities.ProjectAggregate.Project project, ProjectResult projectResult)
        {
            this.Project = project;
            ProjectResult = projectResult;
        }

        public Entities.ProjectAggregate.Project Project { get; set; }
        public ProjectResult ProjectResult { get; }
    }
}
