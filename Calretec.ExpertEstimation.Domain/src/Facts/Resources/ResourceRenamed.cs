/*
 * Carries a renamed resource and the name it had before; the new name must be read from the
 * resource itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceRenamed : ProjectRelatedFact
    {
        public ResourceRenamed(Guid projectId, IResource resource, string fromName) : base(projectId)
        {
            Resource = resource;
            FromName = fromName;
        }

        public IResource Resource { get; set; }
        public string FromName { get; set; }
    }
}
