/*
 * Carries a resource whose state changed, together with the ResourceState it held before; its
 * current state must be read from the resource itself.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceStateChanged : ProjectRelatedFact
    {
        public ResourceStateChanged(Guid projectId, IResource resource, ResourceState fromState) : base(projectId)
        {
            Resource = resource;
            FromState = fromState;
        }

        public IResource Resource { get; set; }
        public ResourceState FromState { get; set; }
    }
}
