/*
 * Builds one report row per input resource, in input order, for a project's resource report.
 * CreateDtos reads the project's schedule calculation results and estimated costs once and, when a
 * code set id is given, resolves that code set. It passes these shared lookups to CreateDto, which
 * sends each resource to either the base or the group builder. Both builders take usage and value
 * from the use-in-project service, work out the resource's share of the project's total cost, and
 * label the resource with the path of its allocated code. The group builder also maps the
 * resource's cost estimate lines and gives each line its own code label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class ResourceReportDtoDomainService : DomainService, IResourceReportDtoDomainService
    {
        /// <summary>
        /// Collaborators set once by the constructor and reused on every call; the constructor does
        /// not check them for null.
        /// </summary>
        private readonly ICostEstimateLineReportDtoDomainService _costEstimateLineReportDtoDomainService;
        private readonly IUseInProjectDtoDomainService _resourceUseInProjectDtoDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ICodeSetRepository _codeSetRepository;

        public ResourceReportDtoDomainService(
            ICostEstimateLineReportDtoDomainService costEstimateLineReportDtoDomainService,
            IUseInProjectDtoDomainService resourceUseInProjectDtoDomainService,
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ICodeSetRepository codeSetRepository)
        {
            _costEstimateLineReportDtoDomainService = costEstimateLineReportDtoDomainService;
            _resourceUseInProjectDtoDomainService = resourceUseInProjectDtoDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _codeSetRepository = codeSetRepository;
        }
        /// <summary>
        /// Each resource's calculation result comes from the repository's results keyed by resource
        /// id, and GetValueOrDefault hands null to the builders for a resource without an entry.
        /// With no codeSetId, no code set is loaded, so every code allocation label is an empty
        /// string. The resources sequence is enumerated twice, once for the lookup and once for the
        /// output.
        /// </summary>
        public ResourceForReportDto[] CreateDtos(Guid projectId, IEnumerable<IResource> resources, IEnumerable<IResourceCalculationResult> results, ResourceUsageCalculator resourceUsageCalculator, FormattingDto? formattingSettings = null, Guid ? codeSetId = default)
        {
            // Both aggregates are read once here, so every row built in this call uses the same
            // totals and results.
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false);
            EstimatedCosts estimatedCosts = _estimatedCostsRepository.GetForRead(projectId, false);

            var resourcesById = resources.ToDictionaryWithCapacity(k => k.Id);
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById = resourceScheduleCalculationResults.ItemsById;

            // The project total may be null. The builders treat null or zero as "no share" rather
            // than dividing by it.
            var totalCost = estimatedCosts.ProjectEstimatedCosts.Total;

            // Only the out value is used. It stays null when no id is given, when the project has
            // no code set items, or when no item has the requested id.
            TryGetCodeSet(projectId, codeSetId, out ICodeSet? codeSet);

            // Code lookup used to build the "parent path" names of codes. It is null exactly when
            // no code set was found.
            var codesById = codeSet?.Items.ToDictionaryWithCapacity(code => code.Id);

            return resources.Select(r => CreateDto(projectId, r, resourceResultsById.GetValueOrDefault(r.Id), resourceUsageCalculator, totalCost, resourcesById, estimatedCosts, resourceResultsById, formattingSettings, codeSet, codesById)).ToArray();
        }

        private ResourceForReportDto CreateDto(Guid projectId, IResource resource, IResourceCalculationResult calculationResult, ResourceUsageCalculator resourceUsageCalculator, decimal? totalCost, Dictionary<Guid, IResource> resourcesById, EstimatedCosts estimatedCosts, IDictionary<Guid, IResourceCalculationResult> resourceResultsById, FormattingDto? formattingSettings, ICodeSet? codeSet, IDictionary<Guid, ICode>? codesById)
        {
            // Any resource that implements IBaseResource takes the base path, and every other
            // resource takes the group path. The dynamic casts bind the call at runtime, so the
            // group path needs the resource to be an IGroupResource. Each non-null result must
            // also match the parameter type of the chosen builder, or binding fails at runtime.
            return resource switch
            {
                IBaseResource => GenerateBaseResourceDto(projectId, (dynamic)resource, (dynamic)calculationResult, resourceUsageCalculator, totalCost, estimatedCosts, resourceResultsById, codeSet, codesById),
                _ => GenerateGroupResourceDto(projectId, (dynamic)resource, (dynamic)calculationResult, resourceUsageCalculator, totalCost, resourcesById, estimatedCosts, resourceResultsById, formattingSettings, codeSet, codesById)
            };
        }

        private ResourceForReportDto GenerateBaseResourceDto(
            Guid projectId,
            IBaseResource baseResource,
            IBaseResourceCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator,
            decimal? totalCost,
            EstimatedCosts estimatedCosts,
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById,
            ICodeSet? codeSet,
            IDictionary<Guid, ICode>? codesById)
        {
            // Populate the UseInProject objects
            var useInProject = _resourceUseInProjectDtoDomainService.ToDto(
                projectId,
                baseResource.Id,
                calculationResult?.CalculatedRate,
                estimatedCosts: estimatedCosts,
                resourceResultsById: resourceResultsById);

            // The null-conditional passes null usage to the calculator when the resource has no
            // calculation result.
            var baseResourceTotalsWithConsidenceLevel = resourceUsageCalculator.GetBaseResourceTypeDirectTotals(
                calculationResult?.ResourceUsage);

            // This is a fraction, not a value scaled by 100. For example, a value in project of
            // 2,500 against a total of 10,000 gives 0.25. A null or zero total gives 0.
            var projectPercentage = !totalCost.IsNullOrZero()
                ? useInProject.ValueInProject / totalCost
                : 0;

            var codeAllocation = GetCodeAllocation(baseResource.Id, codeSet);
            var codeAllocationName = GetCodeAllocationName(codeAllocation, codesById);

            // Unlike the calls above, these initializers read calculationResult and
            // resourceResultsById[baseResource.Id] directly. A base resource therefore needs an
            // entry in the schedule results.
            var result = new ResourceForReportDto
            {
                ResourceId = baseResource.Id,
                FolderId = baseResource.FolderId,
                ResourceName = baseResource.Name,
                Description = baseResource.Description,
                BaseQuantity = null,
                BaseRate = baseResource.BaseRate,
                CalculatedRate = calculationResult.CalculatedRate,
                BaseResourceTypeTotals = baseResourceTotalsWithConsidenceLevel,
                ResourceType = baseResource.ResourceType,
                State = baseResource.State,
                Unit = baseResource.Unit,
                CostEstimateLines = null,
                UseInProject = useInProject.UseInProject,
                ValueInProject = useInProject.ValueInProject,
                ProjectPercentage = projectPercentage,
                Supplier = baseResource.Supplier,
                SellRate = baseResource.SellRate,
                AppliedFactor = baseResource.AppliedFactor,
                RateLastChanged = resourceResultsById[baseResource.Id].RateLastChanged,
                UserDefinedColumns = baseResource.UserColumnValues,
                UnitQuantities = calculationResult.ResourceUsage.UnitQuantities,
                UnitsPerUnit = baseResource.UnitsPerUnit.GroupBy(r => r.Unit)
                    .Select(g => new
                    {
                        Unit = g.Key,
                        Total = g.Sum(i => i.UnitMultiplier)
                    }).ToDictionaryWithCapacity(i => i.Unit, i => i.Total),
                CarbonFactorUsage = calculationResult.CarbonFactorUsage,
                CodeAllocation = codeAllocationName,
            };

            return result;
        }

        /// <summary>
        /// Group builder. It differs from the base builder in three ways: it maps the group's cost
        /// estimate lines, it takes its type totals from the cost estimate's usage, and it sets the
        /// base quantity and calculation mode. It leaves base-only fields such as BaseRate,
        /// Supplier, SellRate, AppliedFactor and UnitsPerUnit unset.
        /// </summary>
        private ResourceForReportDto GenerateGroupResourceDto(
            Guid projectId,
            IGroupResource groupResource,
            IGroupResourceCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator,
            decimal? projectTotal,
            IDictionary<Guid, IResource> resourcesById,
            EstimatedCosts estimatedCosts,
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById,
            FormattingDto? formattingSettings,
            ICodeSet? codeSet,
            IDictionary<Guid, ICode>? codesById)
        {
            // Populate the UseInProject object
            var useInProject = _resourceUseInProjectDtoDomainService.ToDto(
                projectId,
                groupResource.Id,
                calculationResult.CalculatedRate,
                estimatedCosts: estimatedCosts,
                resourceResultsById: resourceResultsById);

            // Every line of the group's cost estimate is mapped using the group's cost estimate
            // calculation result and the shared resource lookup.
            var costEstimateLineReports = _costEstimateLineReportDtoDomainService.MapCostEstimateLines(
                projectId,
                groupResource.CostEstimate.Lines,
                calculationResult.CostEstimateCalculationResult,
                resourceUsageCalculator,
                resourcesById,
                formattingSettings);

            // This must run after the lines are mapped and before they are copied into the list
            // below. It sets CodeAllocation on the same line objects that the list then
            // references.
            MapCodeAllocationForCodeEstimateLines(codeSet, groupResource, costEstimateLineReports, codesById);

            // The totals come from the cost estimate's resource usage. The group's own
            // ResourceUsage supplies only UnitQuantities further down.
            var groupResourceTotalConsidenceLevel = resourceUsageCalculator
                .GetBaseResourceTypeDirectTotals(calculationResult.CostEstimateCalculationResult.ResourceUsage);

            var projectPercentage = !projectTotal.IsNullOrZero()
                ? useInProject.ValueInProject / projectTotal
                : 0;

            var codeAllocation = GetCodeAllocation(groupResource.Id, codeSet);
            var codeAllocationName = GetCodeAllocationName(codeAllocation, codesById);

            return new ResourceForReportDto
            {
                ResourceId = groupResource.Id,
                FolderId = groupResource.FolderId,
                ResourceName = groupResource.Name,
                Description = groupResource.Description,
                BaseQuantity = groupResource.BaseQuantity,
                CalculatedRate = calculationResult.CalculatedRate,
                BaseResourceTypeTotals = groupResourceTotalConsidenceLevel,
                ResourceType = groupResource.ResourceType,
                State = groupResource.State,
                Unit = groupResource.Unit,
                CostEstimateLines = costEstimateLineReports.ToList(),
                UseInProject = useInProject.UseInProject,
                ValueInProject = useInProject.ValueInProject,
                ProjectPercentage = projectPercentage,
                RateLastChanged = resourceResultsById[groupResource.Id].RateLastChanged,
                CostEstimateCalulationMode = groupResource.CostEstimate.Mode,
                UserDefinedColumns = groupResource.UserColumnValues,
                UnitQuantities = calculationResult.ResourceUsage.UnitQuantities,
                CodeAllocation = codeAllocationName,
                CarbonFactorUsage = calculationResult.CarbonFactorUsage,
            };
        }

        /// <summary>
        /// Sets each mapped line's code label. A code that lists the line's referenced resource
        /// takes priority and gets the "[R] " prefix. Otherwise the label comes from the first
        /// allocation the code set holds for this group and line, or is an empty string. With no
        /// code set the lines are left untouched.
        /// </summary>
        private void MapCodeAllocationForCodeEstimateLines(ICodeSet? codeSet, IGroupResource groupResource, CostEstimateLineReportDto[] costEstimateLines, IDictionary<Guid, ICode>? codesById)
        {
            if (codeSet == null || codesById == null)
            {
                return;
            }

            // Each mapped line's Id must exist among the group's own lines, or the indexer below
            // throws KeyNotFoundException.
            var originalCostEstimateLinesById = groupResource.CostEstimate.Lines.ToDictionaryWithCapacity(line => line.Id);
            foreach (CostEstimateLineReportDto costEstimateLine in costEstimateLines)
            {
                var originalLine = originalCostEstimateLinesById[costEstimateLine.Id];
                if (originalLine.ResourceId.HasValue)
                {
                    // SingleOrDefault throws if more than one code in the set lists the same
                    // resource.
                    var codeForLineResource =
                        codeSet.Items.SingleOrDefault(code => code.ResourceIds.Contains(originalLine.ResourceId.Value));
                    if (codeForLineResource is not null)
                    {
                        var lineCodeAllocationName = codeForLineResource.GetCodeNameWithPath(codesById);
                        costEstimateLine.CodeAllocation = $"[R] {lineCodeAllocationName}";
                        // Skip the fallback so the resource-based label is not overwritten by a
                        // line allocation.
                        continue;
                    }
                }

                // This fallback is also reached for lines that do reference a resource, when no
                // code lists that resource.
                var projectAllocation = codeSet.GetGroupResourceCostEstimateLineAllocations(groupResource.Id, costEstimateLine.Id)
                    .FirstOrDefault();
                string? codeAllocationName = projectAllocation != null
                    ? projectAllocation.Code.GetCodeNameWithPath(codesById)
                    : string.Empty;
                costEstimateLine.CodeAllocation = codeAllocationName;
            }
        }

        /// <summary>
        /// Returns the first allocation the code set records for the resource. It returns null when
        /// there is no code set or no allocation.
        /// </summary>
        private static ICodeAllocation? GetCodeAllocation(Guid resourceId, ICodeSet? codeSet)
        {
            if (codeSet is null)
            {
                return null;
            }

            return codeSet.GetResourceAllocations(resourceId).FirstOrDefault();
        }

        /// <summary>
        /// Returns an empty string rather than null when either the allocation or the code lookup
        /// is missing. This matches the empty labels used for cost estimate lines.
        /// </summary>
        private static string? GetCodeAllocationName(
            ICodeAllocation? codeAllocation,
            IDictionary<Guid, ICode>? codesById)
        {
            if (codeAllocation is null || codesById is null)
            {
                return string.Empty;
            }

            return codeAllocation.Code.GetCodeNameWithPath(codesById);
        }

        /// <summary>
        /// Looks up the requested code set among the project's code sets and reports whether one
        /// was found. The out value is null whenever the method returns false.
        /// </summary>
        private bool TryGetCodeSet(Guid projectId, Guid? codeSetId, out ICodeSet? codeSet)
        {
            codeSet = null;
            if (!codeSetId.HasValue)
            {
                return false;
            }

            // A null repository result and a null Items collection are both treated as "no code
            // sets".
            var codeSetItems = _codeSetRepository.GetForRead(projectId, false)?.Items;
            if (codeSetItems is null)
            {
                return false;
            }

            // The nullable id is compared lifted, so this only matches an item with that exact
            // Guid. SingleOrDefault throws if two items share the id.
            codeSet = codeSetItems.SingleOrDefault(item => item.Id == codeSetId);
            if (codeSet is null)
            {
                return false;
            }

            return true;
        }
    }
}
