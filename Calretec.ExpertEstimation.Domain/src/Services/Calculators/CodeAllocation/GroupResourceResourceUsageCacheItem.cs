/*
 * Cache entry for a group resource that adds cost estimate usage keyed by code id.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class GroupResourceResourceUsageCacheItem : ResourceUsageCacheItem
    {
        public GroupResourceResourceUsageCacheItem(IResource resource)
            : base(resource)
        {
        }

        /// <summary>
        /// The constructor does not create this, so it is null until assigned.
        /// </summary>
        public Dictionary<Guid, CostEstimateResourceUsageCacheItem> CostEstimateResourceUsageByCodeId;
    }
}
