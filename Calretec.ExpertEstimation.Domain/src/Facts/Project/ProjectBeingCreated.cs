/*
 * Announces that creation of the project with the given id is under way, carrying only that id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectBeingCreated : IFact
    {
        public Guid ProjectId { get; }

        public ProjectBeingCreated(Guid projectId)
        {
            ProjectId = projectId;
        }
    }
}
