/*
 * Turns resource usage, from either the calculation entity or the DTO, into the API response
 * model, and reads a single resource quantity. Resource ids are swapped for names through the
 * lookup the caller supplies, while unit keys are copied as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class ResourceUsageExtensions
    {
        /// <summary>
        /// A null usage gives a response model with its default contents. For non-null usage, every
        /// resource id must be in allResourcesById, or the indexer throws KeyNotFoundException.
        /// </summary>
        public static ResourceUsageResponseModel ToResourceUsageResponseModel(this ResourceUsage? resourceUsage,
            Dictionary<Guid, string> allResourcesById)
        {
            if (resourceUsage != null)
            {
                return new ResourceUsageResponseModel()
                {
                    ResourceQuantities = resourceUsage.ResourceQuantities.Select(i => new ResourceUsageItemResponseModel()
                    {
                        ResourceName = allResourcesById[i.Key],
                        Usage = i.Value,
                    }).ToArray(),
                    UnitQuantities = resourceUsage.UnitQuantities.Select(i => new UnitUsageItemResponseModel()
                    {
                        Unit = i.Key,
                        Usage = i.Value,
                    }).ToArray(),
                };
            }

            // Both overloads return this default model for null input rather than null.
            return new ResourceUsageResponseModel();
        }

        /// <summary>
        /// DTO overload with the same mapping and the same KeyNotFoundException on an unknown
        /// resource id.
        /// </summary>
        public static ResourceUsageResponseModel ToResourceUsageResponseModel(
            this ResourceUsageDto? resourceUsage,
            Dictionary<Guid, string> allResourcesById)
        {
            if (resourceUsage != null)
            {
                return new ResourceUsageResponseModel()
                {
                    ResourceQuantities = resourceUsage.ResourceQuantities.Select(i => new ResourceUsageItemResponseModel()
                    {
                        ResourceName = allResourcesById[i.Key],
                        Usage = i.Value,
                    }).ToArray(),
                    UnitQuantities = resourceUsage.UnitQuantities.Select(i => new UnitUsageItemResponseModel()
                    {
                        Unit = i.Key,
                        Usage = i.Value,
                    }).ToArray(),
                };
            }

            return new ResourceUsageResponseModel();
        }

        /// <summary>
        /// An id absent from ResourceQuantities yields the default decimal, 0, instead of throwing.
        /// </summary>
        public static decimal GetResourceQuantityForResourceId(this ResourceUsage resourceUsage, Guid resourceId)
        {
            return resourceUsage.ResourceQuantities.GetValueOrDefault(resourceId);
        }
    }
}
