/*
 * Carries a base resource whose used-in-quote setting changed; it keeps no previous value, only
 * the resource reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUsedInQuoteChanged : ProjectRelatedFact
    {
        public ResourceUsedInQuoteChanged(Guid projectId, IBaseResource resource) : base(projectId)
        {
            Resource = resource;
        }

        public IBaseResource Resource { get; set; }
    }
}
