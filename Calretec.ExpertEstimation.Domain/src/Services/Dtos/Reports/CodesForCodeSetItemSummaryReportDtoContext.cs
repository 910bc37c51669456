/*
 * Bundles the cost schedule items, their calculation results, resources and codes that a code-set
 * summary report needs, so report-building code can share one set of lookups. The constructor
 * stores the given maps and derives two more from them: a resource usage calculator and codes
 * grouped by parent. The other members read these maps. They compute per-type resource totals,
 * gather the parents that items point to, and fetch a direct or overhead item or result by id.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;

/// <summary>
/// Every property has a private setter and is assigned only in the constructor, so the maps stay
/// fixed for the life of a context.
/// </summary>
public class CodesForCodeSetItemSummaryReportDtoContext
{
    public ICodeSetCodeAllocationValue CodeSetCodeAllocationValue { get; private set; }
    public IDictionary<Guid, IResourceCalculationResult> ResourceResults { get; private set; }
    public IDictionary<string, Guid> ResourceIdsByName { get; private set; }
    public FormattingDto FormattingSettings { get; private set; }
    public ICode[] Codes { get; private set; }
    public IDictionary<Guid, IDirectCostScheduleItem> DirectCostItemsById { get; private set; }
    public IDictionary<Guid, IOverheadCostScheduleItem> OverheadCostItemsById { get; private set; }
    public IDictionary<Guid, IDirectCostScheduleItemCalculationResult> DirectCostItemResultsById { get; private set; }
    public IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> OverheadCostItemResultsById { get; private set; }
    public IDictionary<Guid, IUpdatableResource> ResourcesById { get; private set; }
    public IDictionary<Guid, IResourceCalculationResult> ResourcesResultsById { get; private set; }
    public ResourceUsageCalculator ResourceUsageCalculator { get; private set; }
    public Dictionary<Guid, ICode[]> CodesByParentId { get; private set; }

    public CodesForCodeSetItemSummaryReportDtoContext(
        ICodeSetCodeAllocationValue codeSetCodeAllocationValue,
        IDictionary<Guid, IResourceCalculationResult> resourceResults,
        IDictionary<string, Guid> resourceIdsByName,
        FormattingDto formattingSettings,
        ICode[] codes,
        IDictionary<Guid, IDirectCostScheduleItem> directCostItemsById,
        IDictionary<Guid, IOverheadCostScheduleItem> overheadCostItemsById,
        IDictionary<Guid, IDirectCostScheduleItemCalculationResult> directCostItemResultsById,
        IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> overheadCostItemResultsById,
        IDictionary<Guid, IUpdatableResource> resourcesById,
        IDictionary<Guid, IResourceCalculationResult> resourcesResultsById)
    {
        CodeSetCodeAllocationValue = codeSetCodeAllocationValue;
        ResourceResults = resourceResults;
        ResourceIdsByName = resourceIdsByName;
        FormattingSettings = formattingSettings;
        Codes = codes;
        DirectCostItemsById = directCostItemsById;
        OverheadCostItemsById = overheadCostItemsById;
        DirectCostItemResultsById = directCostItemResultsById;
        OverheadCostItemResultsById = overheadCostItemResultsById;
        ResourcesById = resourcesById;
        ResourcesResultsById = resourcesResultsById;
        // The calculator is built only from entries in resourceResults that implement
        // IBaseResourceCalculationResult; resourcesResultsById plays no part in it.
        ResourceUsageCalculator = new ResourceUsageCalculator([.. resourceResults.Values.OfType<IBaseResourceCalculationResult>()]);
        // Codes sharing a ParentId land in one array, so each key appears once; for example codes
        // A and B under P and C under Q give P mapped to [A, B] and Q mapped to [C].
        CodesByParentId = codes.GroupBy(i => i.ParentId).ToDictionaryWithCapacity(i => i.Key, i => i.ToArray());
    }

    /// <summary>
    /// Produces one entry for each type in NonGroupResourceTypes, and each value is whatever the
    /// calculator returns for that type, which may be null.
    /// </summary>
    public IDictionary<ResourceType, decimal?> CalculateResourceTypeTotals(ResourceUsage resourceUsage) =>
        CommonConstants.NonGroupResourceTypes.ToDictionary(rt => rt, rt => ResourceUsageCalculator.GetBaseResourceTypeDirectTotal(rt, resourceUsage));

    /// <summary>
    /// isOverhead picks which item map is scanned, and items whose EffectiveParentId is Guid.Empty
    /// are skipped as having no parent. The set removes repeats, so parents P, P and Empty give
    /// just {P}.
    /// </summary>
    public HashSet<Guid> GetEffectiveParentIds(bool isOverhead) =>
        !isOverhead
        ? [.. DirectCostItemsById.Values.Where(i => i.EffectiveParentId != Guid.Empty).Select(i => i.EffectiveParentId)]
        : [.. OverheadCostItemsById.Values.Where(i => i.EffectiveParentId != Guid.Empty).Select(i => i.EffectiveParentId)];

    /// <summary>
    /// Despite the Try prefix, this never returns null: a missing id throws the exception that
    /// matches the chosen schedule.
    /// </summary>
    public ICostScheduleItem TryGetCostScheduleItem(Guid itemId, bool isOverhead)
    {
        if (isOverhead)
        {
            if (!OverheadCostItemsById.TryGetValue(itemId, out var overheadCostItem))
                throw new OverheadCostScheduleItemNotFoundException(itemId);
            return overheadCostItem;
        }
        else
        {
            if (!DirectCostItemsById.TryGetValue(itemId, out var directCostItem))
                throw new DirectCostScheduleItemNotFoundException(itemId);
            return directCostItem;
        }
    }

    /// <summary>
    /// Follows the same pattern as TryGetCostScheduleItem but reads the result maps, so an id
    /// present in an item map can still throw here if it has no calculated result.
    /// </summary>
    public ICostScheduleItemCalculationResult TryGetCostScheduleItemCalculationResult(Guid itemId, bool isOverhead)
    {
        if (isOverhead)
        {
            if (!OverheadCostItemResultsById.TryGetValue(itemId, out var overheadCostItemCalculationResult))
                throw new OverheadCostScheduleItemResultNotFoundException(itemId);
            return overheadCostItemCalculationResult;
        }
        else
        {
            if (!DirectCostItemResultsById.TryGetValue(itemId, out var directCostItemCalculationResult))
                throw new DirectCostScheduleItemResultNotFoundException(itemId);
            return directCostItemCalculationResult;
        }
    }
}
