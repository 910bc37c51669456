/*
 * Base cache entry holding the resource, which is set only by the constructor.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class ResourceUsageCacheItem
    {
        public ResourceUsageCacheItem(IResource resource)
        {
            Resource = resource;
        }

        public IResource Resource { get; private set; }
    }
}
