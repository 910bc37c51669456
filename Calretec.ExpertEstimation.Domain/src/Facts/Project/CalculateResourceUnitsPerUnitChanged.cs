/*
 * Announces that the per-unit resource units setting of a project changed, carrying the whole
 * project aggregate rather than just its id.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculateResourceUnitsPerUnitChanged : IFact
    {
        public CalculateResourceUnitsPerUnitChanged(Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Entities.ProjectAggregate.Project Project { get; private set; }
    }
}
