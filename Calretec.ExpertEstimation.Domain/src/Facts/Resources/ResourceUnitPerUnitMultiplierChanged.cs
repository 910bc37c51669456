/*
 * Carries a base resource and the unit per unit entry whose multiplier changed; both properties
 * have private setters, and the new multiplier must be read from that entry.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUnitPerUnitMultiplierChanged : ProjectRelatedFact
    {
        public ResourceUnitPerUnitMultiplierChanged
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
