/*
 * Signals that the matrix item assignment options of a project changed, carrying the full project
 * aggregate for listeners to read.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class MatrixItemAssignmentOptionsChanged : IFact
    {
        public MatrixItemAssignmentOptionsChanged(Domain.Entities.ProjectAggregate.Project project)
        {
            this.Project = project;
        }

        public Domain.Entities.ProjectAggregate.Project Project { get; set; }
    }
}
