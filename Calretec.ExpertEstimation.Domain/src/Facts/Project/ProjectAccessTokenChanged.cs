/*
 * Reports a change to a project's access token, carrying the whole project.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectAccessTokenChanged : ProjectRelatedFact
    {
        /// <summary>
        /// The base id is read from project.Id, so a null project fails with a
        /// NullReferenceException before the body runs.
        /// </summary>
        public ProjectAccessTokenChanged(Domain.Entities.ProjectAggregate.Project project) : base(project.Id)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; set; }
    }
}
