/*
 * Signals that the project with the given id was imported.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectImported : ProjectRelatedFact
    {
        public ProjectImported(Guid projectId) : base(projectId)
        {
        }
    }
}
