/*
 * Signals that the project's use of folders changed, carrying the full project aggregate for
 * listeners.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectUseOfFolderChanged : IFact
    {
        public ProjectUseOfFolderChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; set; }
    }
}
