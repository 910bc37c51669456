using System.Collections.Generic;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Collections
{
    /// <summary>
    /// A dictionary keyed by resource type that starts with every resource type (Group only when
    /// asked for) set to the given value.
    /// </summary>
    public class ResourceTypeDictionary<T> : Dictionary<ResourceType, T>
    {
        public ResourceTypeDictionary()
        {
        }

        public ResourceTypeDictionary(T initialValue, bool includeGroup)
        {
            foreach (var resourceType in includeGroup ? CommonConstants.ResourceTypes : CommonConstants.NonGroupResourceTypes)
            {
                this[resourceType] = initialValue;
            }
        }
    }
}
