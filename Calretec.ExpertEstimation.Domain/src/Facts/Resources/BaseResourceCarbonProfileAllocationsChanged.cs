/*
 * Sealed fact for a change to a base resource's carbon profile allocations. It records the
 * resource and the allocations that were replaced.
 */
using System;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public sealed class BaseResourceCarbonProfileAllocationsChanged : ProjectRelatedFact
    {
        public BaseResourceCarbonProfileAllocationsChanged(Guid projectId, IBaseResource baseResource, ICarbonProfileAllocation[] oldValues) : base(projectId)
        {
            BaseResource = baseResource;
            OldValues = oldValues;
        }

        public IBaseResource BaseResource { get; }
        /// <summary>
        /// Holds the same array reference the caller passed, not a copy. It may be null or empty,
        /// because the constructor checks neither.
        /// </summary>
        public ICarbonProfileAllocation[] OldValues { get; }
    }
}
