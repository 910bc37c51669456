/*
 * Signals that the resource sell rate type of a project changed, carrying the whole project
 * aggregate.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ResourceSellRateTypeChanged : IFact
    {
        public ResourceSellRateTypeChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; private set; }
    }
}
