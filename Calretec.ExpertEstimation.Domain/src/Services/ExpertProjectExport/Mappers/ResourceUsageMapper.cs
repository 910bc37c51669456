/*
 * Turns a usage's quantity-by-resource-id map into export rows named by resource. The sequence is
 * lazy, so names are looked up only on enumeration, and an id missing from resourceNamesById then
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class ResourceUsageMapper : IResourceUsageMapper
    {
        public IEnumerable<ResourceUsageExportModel> MapResourceUsage(ResourceUsage resourceUsage, Dictionary<Guid, string> resourceNamesById)
        {
            var resourceUsageModels = resourceUsage.ResourceQuantities.Select(rq => new ResourceUsageExportModel
            {
                ResourceName = resourceNamesById[rq.Key],
                Quantity = rq.Value,
            });
            return resourceUsageModels;
        }
    }
}
