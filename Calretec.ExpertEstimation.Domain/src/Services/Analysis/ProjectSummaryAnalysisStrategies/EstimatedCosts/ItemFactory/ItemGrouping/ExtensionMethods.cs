/*
 * Extension helpers that turn a summary item's resource usage into money totals per resource type
 * and write them into a SummaryItemDto. Each quantity is priced by looking up the resource's
 * calculation result and multiplying by its calculated rate, optionally filtered by the grouping
 * context's folders and resource type. FillInTotals overwrites the item's Labour, Material, Plant,
 * Subcontract, Other and Total, while AddToTotals accumulates into them. Static maps keyed by
 * ResourceType dispatch to the matching field, with Group as a no-op. Further helpers fold one
 * summary item into another, test for an empty item and resolve a parent with a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
  public static class ExtensionMethods
  {
    /// <summary>
    /// Returns the parent stored for itemId in parentLookup, or defaultParent when the id has no
    /// entry; with {A→3}, A gives 3 and any other id gives defaultParent.
    /// </summary>
    public static int GetEffectiveParentOrDefault(
      this Guid itemId,
      Dictionary<Guid, int> parentLookup,
      int defaultParent)
    {
      int orDefaultParent;
      return !parentLookup.TryGetValue(itemId, out orDefaultParent) ? defaultParent : orDefaultParent;
    }

    /// <summary>
    /// Overwrites each non-group field with its total, turning a null total into 0, so fields with
    /// no priced resources end up 0 rather than null. totals must hold a key for every type in
    /// CommonConstants.NonGroupResourceTypes, or the indexer throws KeyNotFoundException.
    /// </summary>
    public static void ReplaceSummaryItemTotals(
      this SummaryItemDto item,
      IDictionary<ResourceType, Decimal?> totals)
    {
      CommonConstants.NonGroupResourceTypes.ForEach((Action<ResourceType>) (resource => item.SetValueForType(resource, totals[resource].GetValueOrDefault())));
      // Total is the sum of every entry except Group, with nulls counted as 0; for example Labour
      // 50, Material null and Plant 20 give 70.
      item.Total = totals.Where<KeyValuePair<ResourceType, Decimal?>>((Func<KeyValuePair<ResourceType, Decimal?>, bool>) (i => i.Key != ResourceType.Group)).Sum<KeyValuePair<ResourceType, Decimal?>>((Func<KeyValuePair<ResourceType, Decimal?>, Decimal>) (i => i.Value.GetValueOrDefault()));
    }

    /// <summary>
    /// Accumulating counterpart of ReplaceSummaryItemTotals: each field and Total grow by the new
    /// amounts. A null field takes the amount as its first value, so even a null total turns a null
    /// field into 0.
    /// </summary>
    public static void AddSummaryItemValue(
      this SummaryItemDto item,
      IDictionary<ResourceType, Decimal?> totals)
    {
      CommonConstants.NonGroupResourceTypes.ForEach((Action<ResourceType>) (resourceType => item.AddValueForType(resourceType, totals[resourceType].GetValueOrDefault())));
      item.Total += totals.Where<KeyValuePair<ResourceType, Decimal?>>((Func<KeyValuePair<ResourceType, Decimal?>, bool>) (i => i.Key != ResourceType.Group)).Sum<KeyValuePair<ResourceType, Decimal?>>((Func<KeyValuePair<ResourceType, Decimal?>, Decimal>) (i => i.Value.GetValueOrDefault()));
    }

    /// <summary>
    /// For each money field, a null on the source leaves the target unchanged. Otherwise a null
    /// target takes the source value, because null plus a value is null and the ?? falls back to
    /// it, while a set target is summed: target null with source 5 gives 5, and target 3 with
    /// source 5 gives 8.
    /// </summary>
    public static void AddSummaryItemValueFromSourceItem(
      this SummaryItemDto item,
      SummaryItemDto source)
    {
      item.Total += source.Total;
      if (source.Labour.HasValue)
        item.Labour = new Decimal?((item.Labour + source.Labour.Value) ?? source.Labour.Value);
      if (source.Material.HasValue)
        item.Material = new Decimal?((item.Material + source.Material.Value) ?? source.Material.Value);
      if (source.Plant.HasValue)
        item.Plant = new Decimal?((item.Plant + source.Plant.Value) ?? source.Plant.Value);
      if (source.Subcontract.HasValue)
        item.Subcontract = new Decimal?((item.Subcontract + source.Subcontract.Value) ?? source.Subcontract.Value);
      if (source.Other.HasValue)
        item.Other = new Decimal?((item.Other + source.Other.Value) ?? source.Other.Value);
      // The lookups are merged only when the source has entries.
      if (source.UnitQuantities.Any<KeyValuePair<string, Decimal>>())
        item.UnitQuantities.MergeDecimalLookups<string>(source.UnitQuantities, 1M);
      if (source.CarbonFactorUsage.Any<KeyValuePair<Guid, Decimal>>())
        item.CarbonFactorUsage.MergeDecimalLookups<Guid>(source.CarbonFactorUsage, 1M);
    }

    /// <summary>
    /// Prices the usage under the grouping filter and adds the result onto the item's existing
    /// values.
    /// </summary>
    public static void AddToTotals(
      this SummaryItemDto item,
      ResourceUsage summaryItemUsage,
      ItemGroupingContext groupingContext)
    {
      item.AddSummaryItemValue(summaryItemUsage.FilterResourceTypeTotalsBasedOnGrouping(groupingContext));
    }

    /// <summary>
    /// An item counts as empty only when every money field is null or zero, Total is zero, and both
    /// lookups are null or have no entries.
    /// </summary>
    public static bool IsEmpty(this SummaryItemDto item) => item.Labour.IsNullOrZero() && item.Material.IsNullOrZero() && item.Plant.IsNullOrZero() && item.Subcontract.IsNullOrZero() && item.Other.IsNullOrZero() && item.Total.IsZero() && item.UnitQuantities.IsNullOrEmpty<KeyValuePair<string, Decimal>>() && item.CarbonFactorUsage.IsNullOrEmpty<KeyValuePair<Guid, Decimal>>();

    /// <summary>
    /// Prices the usage under the grouping filter and replaces the item's values with the result,
    /// discarding what was there.
    /// </summary>
    public static void FillInTotals(
      this SummaryItemDto item,
      ResourceUsage summaryItemUsage,
      ItemGroupingContext groupingContext)
    {
      item.ReplaceSummaryItemTotals(summaryItemUsage.FilterResourceTypeTotalsBasedOnGrouping(groupingContext));
    }

    /// <summary>
    /// Chooses one of four filters. With a folder id set, only results whose FolderId is in
    /// IncludedResourceTypeFolderIds count, further limited to the grouping's ResourceType when one
    /// is given. Without a folder id, only the ResourceType filter applies if set, and with
    /// neither, every resource counts. ResourceTypeFolderId itself is tested only for presence;
    /// membership is checked against the included set.
    /// </summary>
    private static IDictionary<ResourceType, Decimal?> FilterResourceTypeTotalsBasedOnGrouping(
      this ResourceUsage itemUsage,
      ItemGroupingContext groupingContext)
    {
      IDictionary<ResourceType, Decimal?> resourceTypeTotals;
      if (groupingContext.ResourceTypeFolderId.HasValue)
      {
        resourceTypeTotals = !groupingContext.ResourceType.HasValue ? itemUsage.CalculateResourceTypeTotals(groupingContext.ResourceResultLookup, (Func<IResourceCalculationResult, bool>) (r => groupingContext.IncludedResourceTypeFolderIds.Contains(r.FolderId))) : itemUsage.CalculateResourceTypeTotals(groupingContext.ResourceResultLookup, (Func<IResourceCalculationResult, bool>) (r =>
        {
          if (groupingContext.IncludedResourceTypeFolderIds.Contains(r.FolderId))
          {
            ResourceType resourceType = r.ResourceType;
            ResourceType? groupingResourceType = groupingContext.ResourceType;
            ResourceType groupingResourceTypeOrDefault = groupingResourceType.GetValueOrDefault();
            // Spelled-out nullable comparison: matches only when the grouping type is set and
            // equals the result's type.
            if (resourceType == groupingResourceTypeOrDefault & groupingResourceType.HasValue)
              return true;
          }
          return false;
        }));
      }
      else
        resourceTypeTotals = groupingContext.ResourceType.HasValue ? itemUsage.CalculateResourceTypeTotals(groupingContext.ResourceResultLookup, (Func<IResourceCalculationResult, bool>) (r => r.ResourceType == groupingContext.ResourceType.Value)) : itemUsage.CalculateResourceTypeTotals(groupingContext.ResourceResultLookup);
      return resourceTypeTotals;
    }

    /// <summary>
    /// Starts with a null total for each non-group type. For each resource quantity whose id has a
    /// calculation result, it adds CalculatedRate times quantity to that result's type. Resources
    /// with no result, with a type outside the keys, or rejected by the predicate are skipped; rate
    /// 12.5 with quantity 4 adds 50, and a type that receives nothing stays null.
    /// </summary>
    private static IDictionary<ResourceType, Decimal?> CalculateResourceTypeTotals(
      this ResourceUsage itemUsage,
      IDictionary<Guid, IResourceCalculationResult> resourceResultLookup,
      Func<IResourceCalculationResult, bool> includeResourceValuePredicate = null)
    {
      Dictionary<ResourceType, Decimal?> totals = CommonConstants.NonGroupResourceTypes.ToDictionary<ResourceType, ResourceType, Decimal?>((Func<ResourceType, ResourceType>) (k => k), (Func<ResourceType, Decimal?>) (v => new Decimal?()));
      foreach (KeyValuePair<Guid, Decimal> resourceQuantity in itemUsage.ResourceQuantities)
      {
        IResourceCalculationResult resourceResult;
        if (resourceResultLookup.TryGetValue(resourceQuantity.Key, out resourceResult) && totals.ContainsKey(resourceResult.ResourceType) && (includeResourceValuePredicate == null || includeResourceValuePredicate(resourceResult)))
          totals[resourceResult.ResourceType] = new Decimal?(totals[resourceResult.ResourceType].GetValueOrDefault() + resourceResult.CalculatedRate * resourceQuantity.Value);
      }
      return totals;
    }

    private static void SetValueForType(
      this SummaryItemDto item,
      ResourceType resourceType,
      Decimal value)
    {
      // Dispatches through _setValueMapping; a type with no entry there throws
      // KeyNotFoundException.
      ExtensionMethods._setValueMapping[resourceType](item, value);
    }

    private static void AddValueForType(
      this SummaryItemDto item,
      ResourceType resourceType,
      Decimal value)
    {
      ExtensionMethods._addValueMapping[resourceType](item, value);
    }

    /// <summary>
    /// Setters for each type's field; Group maps to a no-op, so passing Group changes nothing and
    /// does not throw.
    /// </summary>
    private static readonly Dictionary<ResourceType, Action<SummaryItemDto, Decimal>> _setValueMapping = new Dictionary<ResourceType, Action<SummaryItemDto, Decimal>>()
    {
      { ResourceType.Labour, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Labour = new Decimal?(value)) },
      { ResourceType.Plant, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Plant = new Decimal?(value)) },
      { ResourceType.Material, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Material = new Decimal?(value)) },
      { ResourceType.Subcontract, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Subcontract = new Decimal?(value)) },
      { ResourceType.Other, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Other = new Decimal?(value)) },
      { ResourceType.Group, (Action<SummaryItemDto, Decimal>) ((item, value) => { }) }
    };

    /// <summary>
    /// Readers for each type's field, with null read as 0 and Group always read as 0.
    /// </summary>
    private static readonly Dictionary<ResourceType, Func<SummaryItemDto, Decimal>> _getValueMapping = new Dictionary<ResourceType, Func<SummaryItemDto, Decimal>>()
    {
      { ResourceType.Labour, (Func<SummaryItemDto, Decimal>) (item => item.Labour.GetValueOrDefault()) },
      { ResourceType.Plant, (Func<SummaryItemDto, Decimal>) (item => item.Plant.GetValueOrDefault()) },
      { ResourceType.Material, (Func<SummaryItemDto, Decimal>) (item => item.Material.GetValueOrDefault()) },
      { ResourceType.Subcontract, (Func<SummaryItemDto, Decimal>) (item => item.Subcontract.GetValueOrDefault()) },
      { ResourceType.Other, (Func<SummaryItemDto, Decimal>) (item => item.Other.GetValueOrDefault()) },
      { ResourceType.Group, (Func<SummaryItemDto, Decimal>) (item => 0M) }
    };

    /// <summary>
    /// Adders: a null field becomes the value, otherwise the value is added to it; Group is again a
    /// no-op.
    /// </summary>
    private static readonly Dictionary<ResourceType, Action<SummaryItemDto, Decimal>> _addValueMapping = new Dictionary<ResourceType, Action<SummaryItemDto, Decimal>>()
    {
      { ResourceType.Labour, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Labour = item.Labour.HasValue ? item.Labour + value : new Decimal?(value)) },
      { ResourceType.Plant, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Plant = item.Plant.HasValue ? item.Plant + value : new Decimal?(value)) },
      { ResourceType.Material, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Material = item.Material.HasValue ? item.Material + value : new Decimal?(value)) },
      { ResourceType.Subcontract, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Subcontract = item.Subcontract.HasValue ? item.Subcontract + value : new Decimal?(value)) },
      { ResourceType.Other, (Action<SummaryItemDto, Decimal>) ((item, value) => item.Other = item.Other.HasValue ? item.Other + value : new Decimal?(value)) },
      { ResourceType.Group, (Action<SummaryItemDto, Decimal>) ((item, value) => { }) }
    };
  }
}
