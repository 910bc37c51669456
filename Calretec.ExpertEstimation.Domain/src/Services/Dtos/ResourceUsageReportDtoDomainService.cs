/*
 * Builds report DTOs from a computed resource usage. Each overload copies the usage's per-resource
 * and per-unit quantity maps into new dictionaries and fills per-resource-type totals. The first
 * overload takes those totals from estimated project costs through a caller-supplied selector. The
 * second asks a usage calculator for base direct totals.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourceUsageReportDtoDomainService : DomainService, IResourceUsageReportDtoDomainService
    {
        public ResourceUsagesForReportsDto Map(ResourceUsage resourceUsage, ProjectEstimatedCosts projectEstimatedCosts, System.Func<Calretec.ExpertEstimation.Interfaces.IResourceTypeEstimatedCosts, decimal?> totalSelector)
        {
             var resourceUsagesForReports = new ResourceUsagesForReportsDto
                 {
                     ResourceQuantities = new System.Collections.Generic.Dictionary<System.Guid, decimal>(resourceUsage.ResourceQuantities),
                     ResourceTypeTotals = projectEstimatedCosts.ResourceTypeCosts.ToDictionary(r => r.Key, r=> totalSelector(r.Value)),
                     UnitQuantities = new System.Collections.Generic.Dictionary<string, decimal>(resourceUsage.UnitQuantities),
                 };

            return resourceUsagesForReports;
        }

        public ResourceUsagesForReportsDto Map(ResourceUsage resourceUsage, ResourceUsageCalculator resourceUsageCalculator)
        {
            var resourceUsagesForReports = new ResourceUsagesForReportsDto
            {
                ResourceQuantities = new System.Collections.Generic.Dictionary<System.Guid, decimal>(resourceUsage.ResourceQuantities),
                ResourceTypeTotals = resourceUsageCalculator.GetBaseResourceTypeDirectTotals(resourceUsage),
                UnitQuantities = new System.Collections.Generic.Dictionary<string, decimal>(resourceUsage.UnitQuantities),
            };

            return resourceUsagesForReports;
        }
    }
}
