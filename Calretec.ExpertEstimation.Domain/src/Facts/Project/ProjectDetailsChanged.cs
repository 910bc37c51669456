/*
 * Reports changed project details along with the full project aggregate; two flags, false unless a
 * caller sets them, mark whether the assignment options or the sell rate type also changed.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectDetailsChanged : IFact
    {
        public ProjectDetailsChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; set; }
        public bool MatrixItemAssignmentOptionsChanged { get; set; }
        public bool SellRateTypeChanged { get; set; }
    }
}
