/*
 * Carries a base resource and the single unit per unit entry that changed on it; both properties
 * have private setters and cannot be reassigned after construction.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUnitPerUnitChanged : ProjectRelatedFact
    {
        public ResourceUnitPerUnitChanged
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
