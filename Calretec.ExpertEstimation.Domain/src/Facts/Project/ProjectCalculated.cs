/*
 * Signals that a calculation of the given project has been carried out.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectCalculated : ProjectRelatedFact
    {
        public ProjectCalculated(Guid projectId) : base(projectId)
        {
        }
    }
}
