/*
 * Reports a new project total; the value is nullable, so null is a legal total that differs from
 * zero.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectTotalChanged : ProjectRelatedFact
    {
        public ProjectTotalChanged(Guid projectId, decimal? projectTotal) : base(projectId)
        {
            ProjectTotal = projectTotal;
        }
               
        public decimal? ProjectTotal { get; private set; }
    }
}
