/*
 * Turns a code set into a DTO with its code tree and, when the project has allocation results for
 * that set, fills in totals on the tree. ToCodeSetWithItemsAndAllocationResultsDto builds the
 * plain DTO first, then runs two separate depth-first passes from RootCode: one for resource
 * amounts, escalation, resource and carbon usage, one for income. In each pass a leaf code takes
 * its values from its matching allocation result, and every parent is filled from its children
 * only after any child branches are done. Both passes change the same CodeDto objects held in
 * Items and RootCode.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class CodeSetDtoDomainService : DomainService, ICodeSetDtoDomainService
    {
        readonly ICodeDtoDomainService _codeDtoDomainService;
        readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;

        public CodeSetDtoDomainService(
            ICodeDtoDomainService codeDtoDomainService,
            ICodeSetAllocationsRepository codeSetAllocationsRepository)
        {
            _codeDtoDomainService = codeDtoDomainService;
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
        }

        public CodeSetDto ToCodeSetWithItemsDto(Guid projectId, ICodeSet codeSet)
        {
            var result = new CodeSetDto
            {
                Id = codeSet.Id,
                Description = codeSet.Description,
                Name = codeSet.Name,
                Reference = codeSet.Reference,
                ValuesCalculatedBasedOnSpreadResults = codeSet.ValuesCalculatedBasedOnSpreadResults,
                InheritAllocationsMode = codeSet.InheritAllocationsMode,
                RootCode = _codeDtoDomainService.ToDto(codeSet.Id, new Code { Id = Guid.Empty }),
                Items = _codeDtoDomainService.ToDtos(codeSet.Id, codeSet.Items).ToList()
            };

            return result;
        }

        public CodeSetDto ToCodeSetWithItemsAndAllocationResultsDto(Guid projectId, ICodeSet codeSet)
        {
            var codeSetResult = ToCodeSetWithItemsDto(projectId, codeSet);

            // Only the first allocation result whose CodeSetId matches is used. When there is
            // none, the DTO is returned without totals.
            var codeSetResults = _codeSetAllocationsRepository.GetForRead(projectId, false)
                .Items
                .FirstOrDefault(i => i.CodeSetId == codeSet.Id);

            if (codeSetResults != null)
            {
                // The two passes read disjoint values, so either can run first. Each recomputes
                // the child lists from Items.
                CalculateResourceTotalsForLevel(codeSetResult, codeSetResult.RootCode, codeSetResults);
                CalculateIncomeTotalsForLevel(codeSetResult, codeSetResult.RootCode, codeSetResults);
            }

            return codeSetResult;
        }

        private void CalculateResourceTotalsForLevel(
            CodeSetDto codeSetDto, 
            CodeDto codeDto, 
            ICodeSetAllocationResult codeSetResults)
        {
            // The query is materialized because the children are read many times below, once per
            // resource type and once per usage kind.
            var childCodes = codeSetDto.Items
                .Where(c => c.ParentId == codeDto.Id)
                .ToArray();

            foreach (var childCode in childCodes)
            {
                // A child that has children of its own is a branch and is totalled by recursion
                // first. Otherwise it is a leaf and takes its values from its allocation result.
                // For example, if leaves A (Labour 10) and B (Labour 5) sit under P, then P gets
                // Labour 15.
                if (codeSetDto.Items.Any(c => c.ParentId == childCode.Id))
                {
                    CalculateResourceTotalsForLevel(codeSetDto, childCode, codeSetResults);
                }
                else
                {
                    var codeAllocationResult = codeSetResults.Items.FirstOrDefault(i => i.CodeId == childCode.Id);
                    // A leaf with no allocation result keeps the values it already had.
                    // GetValueOrDefault below makes any missing resource type count as zero.
                    if (codeAllocationResult != null)
                    {
                        CalculateResourceTotalsForCode(childCode, codeAllocationResult);
                    }
                }
            }

            foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
            {
                // Add is used rather than the indexer, so this expects the parent's dictionaries
                // not to hold these resource types yet.
                codeDto.ResourceTypeAmountAllocated.Add(resourceType,
                    childCodes.Select(i => 
                        i.ResourceTypeAmountAllocated.GetValueOrDefault(resourceType)).Sum());
                codeDto.EscalationTotalPerResourceType.Add(resourceType,
                    childCodes.Select(i =>
                        i.EscalationTotalPerResourceType.GetValueOrDefault(resourceType)).Sum());
            }

            var resourceUsages = childCodes.Select(c => c.ResourceUsage).ToArray();
            var carbonFactorUsages = childCodes.Select(c => c.CarbonFactorUsage).ToArray();

            var resourceUsage = MergeResourceUsageDtos(resourceUsages);
            var carbonFactorUsage = MergeCarbonFactorUsage(carbonFactorUsages);

            // Per-schedule-item usages of all children are flattened and grouped by schedule item
            // key, and each group is merged. If A has item X and B has X and Y, the parent gets X
            // merged from both and Y from B alone.
            var resourceUsageByItem = childCodes
                .SelectMany(c => c.ResourceUsagePerScheduleItem)
                .GroupBy(kvp => kvp.Key, kvp => kvp.Value).ToDictionaryWithCapacity(kvp => kvp.Key, MergeResourceUsageDtos);

            codeDto.ResourceUsage = resourceUsage;
            codeDto.CarbonFactorUsage = carbonFactorUsage;
            codeDto.ResourceUsagePerScheduleItem = resourceUsageByItem;
        }

        /// <summary>
        /// ResourceQuantities and UnitQuantities are merged independently across all given DTOs.
        /// </summary>
        private ResourceUsageDto MergeResourceUsageDtos(IEnumerable<ResourceUsageDto> dtos)
        {
            return new ResourceUsageDto
            {
                ResourceQuantities = dtos.Select(s => s.ResourceQuantities).MergeDecimalLookups(),
                UnitQuantities = dtos.Select(s => s.UnitQuantities).MergeDecimalLookups()
            };
        }

        private Dictionary<Guid, decimal> MergeCarbonFactorUsage(
            Dictionary<Guid, decimal>[] dtos)
        {
            return dtos.MergeDecimalLookups();
        }

        /// <summary>
        /// Fills a leaf from its allocation result. Each non-group resource type gets an entry,
        /// defaulting to zero, so the parent sums later find every key.
        /// </summary>
        private void CalculateResourceTotalsForCode(CodeDto codeDto, ICodeAllocationResult codeAllocationResult)
        {
            var resourceTypeAmountAllocated = new Dictionary<ResourceType, decimal>();
            var escalationTotalPerResourceType = new Dictionary<ResourceType, decimal>();
            foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
            {
                resourceTypeAmountAllocated[resourceType] = codeAllocationResult.ResourceTypeAmount.GetValueOrDefault(resourceType);
                escalationTotalPerResourceType[resourceType] = codeAllocationResult.EscalationValuePerResourceType.GetValueOrDefault(resourceType);
            }

            codeDto.ResourceUsagePerScheduleItem = codeAllocationResult.ScheduleItemResourceUsage
                .ToDictionaryWithCapacity(siru => siru.Key,
                    siru =>
                    {
                        return new ResourceUsageDto
                        {
                            ResourceQuantities = siru.Value.ResourceQuantities,
                            UnitQuantities = siru.Value.UnitQuantities,
                        };
                    });

            codeDto.ResourceTypeAmountAllocated = resourceTypeAmountAllocated;
            codeDto.EscalationTotalPerResourceType = escalationTotalPerResourceType;
            codeDto.ResourceUsage = new ResourceUsageDto
            {
                ResourceQuantities = codeAllocationResult.ResourceUsage.ResourceQuantities,
                UnitQuantities = codeAllocationResult.ResourceUsage.UnitQuantities,
            };
            codeDto.CarbonFactorUsage = codeAllocationResult.CarbonFactorUsage;
        }

        private void CalculateIncomeTotalsForLevel(
            CodeSetDto codeSetDto,
            CodeDto codeDto,
            ICodeSetAllocationResult codeSetResults)
        {
            // This query is left lazy and is run again by the roll-up below. That works only
            // because Items is not changed in between.
            var childCodes = codeSetDto.Items
                .Where(c => c.ParentId == codeDto.Id);

            foreach (var childCode in childCodes)
            {
                if (codeSetDto.Items.Any(c => c.ParentId == childCode.Id))
                {
                    CalculateIncomeTotalsForLevel(codeSetDto, childCode, codeSetResults);
                }
                else
                {
                    var codeAllocationResult = codeSetResults.Items.FirstOrDefault(i => i.CodeId == childCode.Id);
                    if (codeAllocationResult != null)
                    {
                        childCode.Income = codeAllocationResult.Income;
                        // A new dictionary is built, so the DTO does not hold the allocation
                        // result's own instance.
                        childCode.IncomePerScheduleItem = new Dictionary<Guid, decimal>(codeAllocationResult.IncomePerScheduleItem);
                    }
                }
            }

            // This runs after the loop so that branch children already carry their rolled-up
            // income.
            RollUpChildCodeIncomeValues(codeDto, childCodes);
        }

        private void RollUpChildCodeIncomeValues(
            CodeDto codeDto, 
            IEnumerable<CodeDto> childCodes)
        {
            foreach (var child in childCodes)
            {
                // Income is added to whatever the parent already holds rather than replacing it.
                codeDto.Income += child.Income;
                // Each child's per-item income is merged into the parent's own dictionary in
                // place.
                codeDto.IncomePerScheduleItem.MergeDecimalLookups(child.IncomePerScheduleItem, 1m);
            }
        }
    }
}
