/*
 * Carries a project id and an AreUsed flag that starts false until a caller sets it.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates
{
    public class TemplatesAreUsedInResources : ProjectRelatedCheck
    {
        public TemplatesAreUsedInResources(Guid projectId)
            : base(projectId)
        {
        }

        public bool AreUsed { get; set; }
    }
}
