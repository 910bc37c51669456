/*
 * Announces that the project with the given id was deleted.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectDeleted : IFact
    {
        public ProjectDeleted(Guid projectId)
        {
            ProjectId = projectId;
        }

        public Guid ProjectId { get; set; }
    }
}
