/*
 * Signals that a project's spread options changed, carrying the full project aggregate in a
 * privately set property.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectSpreadOptionsChanged : IFact
    {
        public ProjectSpreadOptionsChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; private set; }
    }
}
