/*
 * Base for the checks, storing the project id they refer to.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks
{
    public abstract class ProjectRelatedCheck : IProjectRelatedCheck
    {
        protected ProjectRelatedCheck(Guid projectId)
        {
            ProjectId = projectId;
        }

        public Guid ProjectId { get; set; }
    }
}
