/*
 * Carries a resource whose type changed, together with the ResourceType it had before; its current
 * type must be read from the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceTypeChanged : ProjectRelatedFact
    {
        public ResourceTypeChanged(Guid projectId, IResource resource, ResourceType fromType) : base(projectId)
        {
            Resource = resource;
            FromType = fromType;
        }

        public IResource Resource { get; set; }
        public ResourceType FromType { get; set; }
    }
}
