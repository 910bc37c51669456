/*
 * Signals a change to how unfinished items are calculated for a project, handing listeners the
 * entire project aggregate instead of an id.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculateUnfinishedItemsChanged : IFact
    {        
        public CalculateUnfinishedItemsChanged(Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Entities.ProjectAggregate.Project Project { get; private set; }
    }
}
