/*
 * Signals that details of a linked project changed, carrying the whole project aggregate in a
 * settable property.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class LinkedProjectDetailsChanged : IFact
    {
        public LinkedProjectDetailsChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; set; }
    }
}
