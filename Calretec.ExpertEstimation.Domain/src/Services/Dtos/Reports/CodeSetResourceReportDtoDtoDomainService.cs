/*
 * Builds a code set resources report as a tree of code DTOs, each listing the resources it uses
 * and totals per resource type. MapCodeSetResourcesReport picks the root codes and hands them to
 * CreateCodeDtos, which recurses down the parent links and calls CreateCodeDto for each code that
 * has an allocation result. CreateCodeDto fills one node's path, totals and rate, and calls
 * CreateResourcesDto for its resources. CalculateResourceTypeTotals splits one resource's value
 * across the resource types of its own components.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System.Collections.Generic;
using System.Linq;
using static Calretec.ExpertEstimation.Constants.CommonConstants;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
    public class CodeSetResourceReportDtoDtoDomainService :
        DomainService,
        ICodeSetResourceReportDtoDomainService
    {
        public IEnumerable<CodeForCodeSetResourcesReportDto> MapCodeSetResourcesReport(
            ICodeSet codeSet,
            ICodeSetAllocationResult codeSetAllocationResult,
            IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults)
        {
            // An empty code set returns an empty array without reading the allocation result.
            if (!codeSet.Items.Any())
            {
                return new CodeForCodeSetResourcesReportDto[0];
            }

            // Codes whose ParentId is the default value are treated as roots.
            var topCodes = codeSet.Items
                .Where(c => c.ParentId == default);

            // When the allocation result is null, null is passed on, no code finds a result, and
            // the list comes back empty.
            var result = CreateCodeDtos(
                topCodes,
                codeSet.Items,
                codeSetAllocationResult?.Items,
                resources,
                resourceResults,
                default);

            return result;
        }

        private List<CodeForCodeSetResourcesReportDto> CreateCodeDtos(
            IEnumerable<ICode> topCodes,
            IEnumerable<ICode> allCodes,
            IEnumerable<ICodeAllocationResult> codeAllocationResults,
            IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults,
            string parentDirectoryPath)
        {
            var result = new List<CodeForCodeSetResourcesReportDto>();
            // A code with no allocation result is skipped along with its whole subtree, because
            // its children are only reached through this recursion.
            foreach (var code in topCodes)
            {
                var codeResult = codeAllocationResults?.FirstOrDefault(ca => ca.CodeId == code.Id);
                if (codeResult is null)
                {
                    continue;
                }

                var childCodes = allCodes
                    .Where(c => c.ParentId == code.Id);

                if (childCodes.Any())
                {
                    var codeDto = CreateCodeDto(code, codeResult, resources, resourceResults, parentDirectoryPath);
                    // The child codes receive this node's Path as their parent path, so paths
                    // build up one level at a time.
                    codeDto.ChildCodes = CreateCodeDtos(childCodes, allCodes, codeAllocationResults, resources, resourceResults, codeDto.Path);
                    result.Add(codeDto);
                    continue;
                }

                result.Add(CreateCodeDto(code, codeResult, resources, resourceResults, parentDirectoryPath));
            }

            return result;
        }

        private CodeForCodeSetResourcesReportDto CreateCodeDto(
            ICode code,
            ICodeAllocationResult codeResult,
            IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults,
            string parentDirectoryPath)
        {
            // For the root "A" with the child "B", Path becomes "A" and then "A\B". Zero amounts
            // per resource type become null.
            var result = new CodeForCodeSetResourcesReportDto
            {
                Name = code.Name,
                Path = parentDirectoryPath.IsNullOrWhiteSpace() ?
                        code.Name :
                        $"{parentDirectoryPath}\\{code.Name}",
                Description = code.Description,
                ResourceTypeTotals = codeResult.ResourceTypeAmount.ToDictionary(k => k.Key, v => v.Value != default ? v.Value : default(decimal?)),
                Quantity = code.Quantity,
                Resources = CreateResourcesDto(codeResult.ResourceUsage, resources, resourceResults),
                Unit = code.Unit
            };

            // Sum skips the null entries, so a code whose type amounts are all zero gets a Total
            // of 0.
            result.Total = result.ResourceTypeTotals.Sum(rt => rt.Value);
            // Rate is the total per unit of quantity: a Total of 500 over a Quantity of 20 gives
            // 25. A null or zero quantity gives the default value instead of a division.
            result.Rate = result.Quantity.IsNullOrZero() ? default : result.Total / result.Quantity;

            return result;
        }

        private List<ResourceForCodeSetResourceReportDto> CreateResourcesDto(
            ResourceUsage usage,
            IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults)
        {
            // Both lists are narrowed to the IDs listed in this code's resource usage.
            var projectResources = resources
                .Where(r => usage.Resources.Contains(r.Id));

            var projectResourceResults = resourceResults
                .Where(rr => usage.Resources.Contains(rr.Id));

            var result = new List<ResourceForCodeSetResourceReportDto>();
            foreach (var resource in projectResources)
            {
                // The calculation result is matched to the resource by Name, not by Id. A resource
                // without a match is left out of the report.
                var resourceResult = projectResourceResults
                    .FirstOrDefault(r => r.Name == resource.Name);
                if (resourceResult is null)
                {
                    continue;
                }

                // Total is the rate times the quantity used by the code: a rate of 12.5 with a
                // quantity of 4 gives 50.
                var resourceDto = new ResourceForCodeSetResourceReportDto
                {
                    ResourceName = resource.Name,
                    Description = resource.Description,
                    Quantity = usage.ResourceQuantities[resource.Id],
                    ResourceTypeTotals = CalculateResourceTypeTotals(usage.ResourceQuantities[resource.Id], resourceResult.ResourceUsage, resourceResults),
                    Unit = resource.Unit,
                    Rate = resourceResult.CalculatedRate,
                    Total = resourceResult.CalculatedRate * usage.ResourceQuantities[resource.Id],
                    ResourceType = resourceResult.ResourceType
                };

                result.Add(resourceDto);
            }

            return result;
        }

        private Dictionary<ResourceType, decimal?> CalculateResourceTypeTotals(
            decimal quantityUsed,
            ResourceUsage resourceUsage,
            IEnumerable<IResourceCalculationResult> resourceResults)
        {
            // Builds one entry per non-group resource type. It searches all resource results, not
            // only those used by the code.
            return NonGroupResourceTypes
                .ToDictionary(k => k, v =>
                {
                    // Each component of the resource adds its rate times its quantity in the
                    // resource, times the quantity used by the code. A component with rate 10 and
                    // quantity 2, used 3 times, adds 60.
                    var result = resourceResults
                        .Where(r => resourceUsage.Resources.Contains(r.Id))
                        .Where(r => r.ResourceType == v)
                        .Sum(r => r.CalculatedRate * resourceUsage.ResourceQuantities[r.Id] * quantityUsed);

                    // A total of zero is stored as null, just as the code-level totals are.
                    return result == default ? default(decimal?) : result;
                });
        }
    }
}
