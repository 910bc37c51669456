/*
 * Carries a base resource and the unit per unit entry whose comment changed; both properties have
 * private setters, and the new comment must be read from that entry.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUnitPerUnitCommentChanged : ProjectRelatedFact
    {
        public ResourceUnitPerUnitCommentChanged
        (
            Guid projectId,
            IBaseResource resource,
            IResourceUnitPerUnit resourceUnitPerUnit
            ) : base(projectId)
        {
            ResourceUnitPerUnit = resourceUnitPerUnit;
            Resource = resource;
        }
        
        public IResourceUnitPerUnit ResourceUnitPerUnit { get; private set; }

        public IBaseResource Resource { get; private set; }
    }
}
