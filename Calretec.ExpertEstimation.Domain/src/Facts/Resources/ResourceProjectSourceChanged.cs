/*
 * Carries a resource whose project source changed; it keeps no previous source value, only the
 * resource reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceProjectSourceChanged : ProjectRelatedFact
    {
        public ResourceProjectSourceChanged(Guid projectId, IResource resource) : base(projectId)
        {
            Resource = resource;
        }

        public IResource Resource { get; set; }
    }
}
