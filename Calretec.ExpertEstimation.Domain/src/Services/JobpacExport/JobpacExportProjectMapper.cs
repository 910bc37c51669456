/*
 * Builds the flat list of Jobpac export rows for a project's cost schedules. Map walks the visible
 * direct items, then the overhead items, then the hidden direct items, each in line-number order,
 * and skips excluded and summation items. Each item gets a heading row. After it comes either a
 * provisional-sum row, or rows for its group resource's estimate and its own estimate lines
 * (recursing into nested group resources), then an item-resource row. Rows, the running sequence
 * number, the provisional-sum counter and the item-to-sequence map all live on the shared
 * JobpacExportContext, so call order fixes numbering. A code-allocation stack is pushed and popped
 * per level and supplies resource rows' cost codes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Jobpac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
  /// <summary>
  /// Maps one export context to a JobpacExportModel and keeps no state between calls except the
  /// injected formula translator.
  /// </summary>
  public class JobpacExportProjectMapper : IProjectMapper
  {
    /// <summary>
    /// Used only to write a cost estimate line's formula, with its referenced values filled in,
    /// into that row's description.
    /// </summary>
    private readonly IFormulaTranslatorDomainService _formulaTranslatorDomainService;

    public JobpacExportProjectMapper(IFormulaTranslatorDomainService formulaTranslatorDomainService)
    {
      _formulaTranslatorDomainService = formulaTranslatorDomainService;
    }

    /// <summary>
    /// Rows collect on context.Rows, and the model gets a copy of that whole list. Any rows already
    /// on the context before the call end up in the result too.
    /// </summary>
    public JobpacExportModel Map(JobpacExportContext context)
    {
      MapRows(context);

      return new JobpacExportModel
      {
        Rows = context.Rows.ToArray()
      };
    }

    /// <summary>
    /// Row sequence numbers are handed out in this call order. Visible direct items come first,
    /// then overhead items, and hidden direct items last.
    /// </summary>
    private void MapRows(JobpacExportContext context)
    {
      MapScheduleItemRows(context.NonHiddenDirectCostScheduleItems, context, true);
      MapScheduleItemRows(context.OverheadCostScheduleItems, context, false);
      MapScheduleItemRows(context.HiddenDirectCostScheduleItems, context, true);
    }

    private void MapScheduleItemRows(IEnumerable<ICostScheduleItem> items, JobpacExportContext context, bool isDirectCostSchedule)
    {
      // Excluded items produce no row. Ordering by LineNumber sets row order, and a child's
      // ParentSequenceNumber lookup needs its parent to have been mapped earlier.
      foreach (var costScheduleItem in items.Where(csi => !csi.ExcludedFromProject).OrderBy(csi => csi.LineNumber))
      {
        // When no result exists for the item, costScheduleResult stays null and the item is still
        // exported.
        context.GetCostScheduleResultsById(isDirectCostSchedule).TryGetValue(costScheduleItem.Id, out var costScheduleResult);

        // Summation results never get a row. Effectively excluded items are dropped unless they
        // are rate-only, which are still exported.
        if (costScheduleResult != null && (costScheduleResult.IsSummation || (costScheduleItem.ItemType != CostScheduleItemType.RateOnly && costScheduleResult.IsEffectivelyExcluded)))
        {
          continue;
        }

        // Any missing entry leaves its variable null. A top-level item has EffectiveParentId
        // Guid.Empty, which is looked up like any other key.
        context.SpreadResultsByItemId.TryGetValue(costScheduleItem.Id, out var spreadResult);
        context.SpreadResultsByItemId.TryGetValue(costScheduleItem.EffectiveParentId, out var parentSpreadResult);
        context.CostEstimatesById.TryGetValue(costScheduleItem.CostEstimateId, out var costEstimate);
        context.CostEstimateResultById.TryGetValue(costScheduleItem.CostEstimateId, out var costEstimateResult);

        var itemContext = new JobpacExportCostScheduleItemContext(costScheduleItem, costScheduleResult, spreadResult, parentSpreadResult, costEstimate, costEstimateResult, isDirectCostSchedule);
 
        // process item
        var itemCodeAllocations = context.CostCodeSet?.GetCostScheduleItemCostAllocations(costScheduleItem.Id, isDirectCostSchedule);
        // Pop only when PushAllocations reports that it added a level, so the stack stays balanced
        // across items.
        var pushedCodeAllocationLevel = itemContext.AllocationStack.PushAllocations(itemCodeAllocations);
        MapScheduleItemRow(context, itemContext);
        if (pushedCodeAllocationLevel)
        {
          itemContext.AllocationStack.Pop();
        }
      }
    }

    /// <summary>
    /// Writes the item's heading row and then its detail rows. While resource and estimate rows are
    /// mapped, the resource's allocations sit on top of the item's allocations.
    /// </summary>
    private void MapScheduleItemRow(JobpacExportContext context, JobpacExportCostScheduleItemContext itemContext)
    {
      // A resource id that is missing from ResourcesById is treated the same as no resource.
      var resource = itemContext.CostScheduleItem.ResourceId.IsNotNullOrEmpty() && context.ResourcesById.ContainsKey(itemContext.CostScheduleItem.ResourceId.Value) ? context.ResourcesById[itemContext.CostScheduleItem.ResourceId.Value] : null;
      var resourceType = string.Empty;
      var pushedResourceCodeAllocationLevel = false;
      if (resource != null)
      {
        // Group resources get an empty type. Other resources take the category mapped from their
        // folder.
        resourceType = MapResourceType(resource.ResourceType, resource.FolderId, context);

        // process resource
        var resourceCodeAllocations = context.CostCodeSet?.GetResourceAllocations(resource.Id);
        // This level stays on the stack until the end of the method, so estimate lines and the
        // item-resource row all see it.
        pushedResourceCodeAllocationLevel = itemContext.AllocationStack.PushAllocations(resourceCodeAllocations);
      }

      var directCostScheduleItem = itemContext.CostScheduleItem as IDirectCostScheduleItem;

      var isHidden = directCostScheduleItem != null && directCostScheduleItem.IsHidden;

      // The lambda builds both the heading row and the provisional-sum row, so they differ only in
      // their sequence number and whatever is set on them afterwards.
      Func<int, JobpacExportRowModel> rowCreator = seqNo =>
      {
        var sellrate = 0m;
        var margin = 0m;
        if (itemContext.SpreadResult != null)
        {
          // The spread's sell rate and margin are defaults. The branches below can replace them.
          sellrate = itemContext.SpreadResult.SellRate.GetValueOrDefault();
          margin = itemContext.SpreadResult.MarginSpread.TotalValue;
        }

        var total = 0m;
        if (itemContext.CostScheduleItem.Mode == CostScheduleItemMode.Provisional)
        {
          // For a provisional item the provisional sum becomes both total and sell rate.
          total = directCostScheduleItem.ProvisionalSum.GetValueOrDefault();
          sellrate = total;
        }
        else if (itemContext.CostScheduleItem.ItemType == CostScheduleItemType.RateOnly && itemContext.CalculationResult != null)
        {
          // Rate-only margin is sell rate times quantity minus quantity times estimated rate. For
          // example, sell rate 12, quantity 10 and estimated rate 9 give a margin of 120 - 90 =
          // 30, while total stays 0.
          var qty = itemContext.CalculationResult.Quantity.GetValueOrDefault();
          margin = sellrate * qty - qty * itemContext.CalculationResult.EstimatedRate.GetValueOrDefault();
        }
        else if (itemContext.CalculationResult != null)
        {
          total = itemContext.CalculationResult.EstimatedTotal.GetValueOrDefault();
          // Overhead items take their sell rate from the estimated rate. Direct items keep the
          // spread's sell rate.
          if (!itemContext.IsDirectCostSchedule)
          {
            sellrate = itemContext.CalculationResult.EstimatedRate.GetValueOrDefault();
          }
        }

        var description = CleanString(itemContext.CostScheduleItem.Description);

        if (isHidden)
        {
          description = "[HIDDEN] " + description;
        }

        var parentSpreadPortion = 0m;
        // A top-level item carries its own overhead plus hidden-item spread. A child item carries
        // a share of its parent's spread.
        if (itemContext.CostScheduleItem.EffectiveParentId == Guid.Empty)
        {
          parentSpreadPortion = itemContext.SpreadResult != null ? Round(itemContext.SpreadResult.OverheadSpread.TotalValue + itemContext.SpreadResult.HiddenItemSpread.TotalValue) : decimal.Zero;
        }
        else if (itemContext.CalculationResult != null)
        {
          // The parent's result must be present, because the indexer fails on a missing key.
          var parentResult = context.GetCostScheduleResultsById(itemContext.IsDirectCostSchedule)[itemContext.CostScheduleItem.EffectiveParentId];
          // The factor is the child's share of the parent total, with a null parent total counted
          // as 1. For example, child 250 over parent 1000 gives 0.25. Parent overhead 400 plus
          // hidden 40 then yields 110, and the parent margin and sell rate are also scaled by
          // 0.25.
          var factor = itemContext.CalculationResult.EstimatedTotal.GetValueOrDefault() / parentResult.EstimatedTotal.GetValueOrDefault(decimal.One);
          parentSpreadPortion = itemContext.ParentSpreadResult.OverheadSpread.TotalValue * factor + itemContext.ParentSpreadResult.HiddenItemSpread.TotalValue * factor;
          margin = itemContext.ParentSpreadResult.MarginSpread.TotalValue * factor;
          sellrate = itemContext.ParentSpreadResult.SellRate.GetValueOrDefault() * factor;
        }

        // A parent item's ItemNumber is replaced by its own sequence number.
        var isItemParent = context.IsItemParent(itemContext.IsDirectCostSchedule, itemContext.CostScheduleItem.Id);

        // Overhead and hidden items get item code "9000". Non-contributing items export zero
        // quantity, total, overhead and margin.
        return new JobpacExportRowModel
        {
          SequenceNumber = seqNo,
          ItemCode = (itemContext.IsDirectCostSchedule && !isHidden) ? string.Empty : "9000",
          ItemNumber = isItemParent ? seqNo.ToString(CultureInfo.InvariantCulture) : itemContext.CostScheduleItem.ItemNumber,
          Description = description,
          MarginPercentNotUsed = "00000",
          ResourceNotUsed = "",
          Quantity = itemContext.CostScheduleItem.ItemType == CostScheduleItemType.Contributing ? Round(itemContext.CostScheduleItem.Quantity) : decimal.Zero,
          Unit = itemContext.CostScheduleItem.Mode == CostScheduleItemMode.Provisional ? "PS" : itemContext.CostScheduleItem.Unit,
          SellRateOrResourceRate = Round(sellrate),
          Total = itemContext.CostScheduleItem.ItemType == CostScheduleItemType.Contributing ? Round(total) : decimal.Zero,
          OverheadSpread = itemContext.CostScheduleItem.ItemType == CostScheduleItemType.Contributing ? parentSpreadPortion : decimal.Zero,
          MarginSpread = itemContext.CostScheduleItem.ItemType == CostScheduleItemType.Contributing ? Round(margin) : decimal.Zero,
          CostCode = string.Empty,
          ResourceType = string.Empty,
          ResourceName = string.Empty,
          InternalResourceName = string.Empty,
          JobpacForecastingMethod = MapForecastingMethod(itemContext.CostScheduleItem),
          ParentSequenceNumber = MapParentSequenceNumber(context, itemContext),
          JobpacHeading = MapHeading(itemContext, context),
          JobpacItemType = MapItemType(itemContext.CostScheduleItem)
        };
      };

      // Pre-increment makes the first row number 1. The heading row's number is stored so child
      // items can reference it as their parent sequence number.
      var jobpacExportRowModel = rowCreator(++context.SequenceNumber);
      context.Rows.Add(jobpacExportRowModel);
      context.SequenceNumberByItemId.Add(itemContext.CostScheduleItem.Id, context.SequenceNumber);

      if (itemContext.CostScheduleItem.Mode == CostScheduleItemMode.Provisional)
      {
        // The provisional-sum row reuses the heading values under the next sequence number. It is
        // named with a counter that runs across the whole export, so the names are "Prov Sum 1",
        // "Prov Sum 2" and so on.
        var resource1 = rowCreator(++context.SequenceNumber);
        resource1.CostEstimateLineNumber = 1;
        resource1.ResourceName = "Prov Sum " + ++context.ProvisionalSumNumber;
        resource1.InternalResourceName = resource1.ResourceName;
        resource1.Unit = "each";
        context.Rows.Add(resource1);
        // Provisional items stop here, with no estimate or item-resource rows.
        return;
      }

      // Is processing a resource group
      var groupResource = resource as IGroupResource;
      if (groupResource != null)
      {
        // The item's resource id is known to be set here because groupResource came from it.
        var groupResourceCalculationResult = context.ResourceResultsById[itemContext.CostScheduleItem.ResourceId.Value] as IGroupResourceCalculationResult;
        if (groupResourceCalculationResult.CostEstimateCalculationResult != null)
        {
          // The group's estimate is mapped with the item's quantity, or 1 when the quantity is
          // unset, and the group resource as parent. This sends its lines through the scaled
          // branch of MapCostEstimateLineRow.
          var costEstimateContext = new JobpacExportCostEstimateContext(
            groupResource.CostEstimate,
            groupResourceCalculationResult.CostEstimateCalculationResult,
            itemContext,
            itemContext.CostScheduleItem.Quantity.GetValueOrDefault(decimal.One),
            groupResource);

          MapCostEstimate(
            context,
            itemContext,
            costEstimateContext);
        }
      }

      // The item's own estimate is mapped with a factor of one and no parent group resource, so
      // its lines keep their raw quantities and totals.
      var costEstimateResult = itemContext.CostEstimateResult;
      if (costEstimateResult != null)
      {
        var costEstimateContext = new JobpacExportCostEstimateContext(
          itemContext.CostEstimate,
          costEstimateResult,
          itemContext,
          decimal.One,
          null);

        MapCostEstimate(
          context,
          itemContext,
          costEstimateContext);
      }

      if (resource != null)
      {
        // The item-resource row comes after all estimate line rows. It copies quantity and total
        // from the heading row and takes its rate from the resource result.
        var costEstimateLineNumberContext = new JobpacExportRowModel();

        costEstimateLineNumberContext.SequenceNumber = ++context.SequenceNumber;
        costEstimateLineNumberContext.ItemCode = (itemContext.IsDirectCostSchedule && !isHidden) ? string.Empty : "9000";
        costEstimateLineNumberContext.ItemNumber = itemContext.CostScheduleItem.ItemNumber;
        // This counter is the one the estimate line rows also increment. With two estimate lines
        // before it, this row gets line number 3 and the description "3 ITEM RESOURCE".
        costEstimateLineNumberContext.CostEstimateLineNumber = ++itemContext.CostScheduleItemCostEstimateLineNumber;
        costEstimateLineNumberContext.Description = (itemContext.CostScheduleItemCostEstimateLineNumber) + " ITEM RESOURCE";
        costEstimateLineNumberContext.MarginPercentNotUsed = "00000";
        costEstimateLineNumberContext.ResourceNotUsed = "";
        costEstimateLineNumberContext.Quantity = jobpacExportRowModel.Quantity;
        costEstimateLineNumberContext.Unit = resource.Unit;
        costEstimateLineNumberContext.SellRateOrResourceRate = Round(context.ResourceResultsById[resource.Id].CalculatedRate);
        costEstimateLineNumberContext.Total = jobpacExportRowModel.Total;
        costEstimateLineNumberContext.OverheadSpread = decimal.Zero;
        costEstimateLineNumberContext.MarginSpread = decimal.Zero;
        // The cost code comes from the top of the allocation stack, which at this point is the
        // resource level if one was pushed.
        costEstimateLineNumberContext.CostCode = MapCostCode(itemContext.AllocationStack);
        costEstimateLineNumberContext.ResourceType = resourceType;
        costEstimateLineNumberContext.ResourceName = resource.Name;
        costEstimateLineNumberContext.InternalResourceName = resource.Name;
        costEstimateLineNumberContext.JobpacForecastingMethod = string.Empty;
        costEstimateLineNumberContext.ParentSequenceNumber = null;
        costEstimateLineNumberContext.JobpacHeading = string.Empty;
        costEstimateLineNumberContext.JobpacItemType = string.Empty;
        context.Rows.Add(costEstimateLineNumberContext);
      }

      if (pushedResourceCodeAllocationLevel)
      {
        // This is popped only after the estimate rows and the resource row have used it.
        itemContext.AllocationStack.Pop();
      }
    }

    /// <summary>
    /// Returns null for top-level items. Otherwise the parent's heading row must already be
    /// recorded, or the lookup fails.
    /// </summary>
    private int? MapParentSequenceNumber(JobpacExportContext context, JobpacExportCostScheduleItemContext itemContext)
    {
      return itemContext.CostScheduleItem.EffectiveParentId == Guid.Empty ? null : (int?) context.SequenceNumberByItemId[itemContext.CostScheduleItem.EffectiveParentId];
    }

    private void MapCostEstimate(
      JobpacExportContext context,
      JobpacExportCostScheduleItemContext itemContext,
      JobpacExportCostEstimateContext costEstimateContext,
      string currentLevelPrefix = null,
      int? currentSequenceNumber = null)
    {
      var costEstimateCalculationResult = costEstimateContext.CostEstimateCalculationResult;
      // Results are keyed by line number, so two results with the same LineNumber would make
      // ToDictionary throw.
      var resultsById = costEstimateCalculationResult.LineResults
        .ToDictionary(r => r.LineNumber);

      // Estimates under non-contributing items are not exported. The same goes for items with no
      // or zero quantity unless they contribute by formula.
      if (((itemContext.CostScheduleItem != null) && !itemContext.CostScheduleItem.IsContributingItem) ||
          ((!itemContext.CostScheduleItem.IsContributingFormula) && (itemContext.CostScheduleItem.Quantity.IsNullOrZero())))
      {
        return;
      }

      // Lines run in line-number order, so a referenced line's row is already in RowsByLineId when
      // a later line applies mark-up to it.
      foreach (var costEstimateLine in costEstimateContext.CostEstimate.Lines
        .Where(cel => !cel.IsExcluded)
        .OrderBy(l => l.LineNumber))
      {
        // Every non-excluded line needs a result with its line number, or the indexer throws.
        var costEstimateLineCalculationResult = resultsById[costEstimateLine.LineNumber];

        var pushedResourceCodeAllocationLevel = false;
        var pushedResourceCostEstimateLineCostAllocationLevel = false;
        // Inside a group resource, the group's own line allocations apply. Otherwise the item's
        // allocations for that estimate line apply.
        if (costEstimateContext.ParentGroupResource != null)
        {
          // process group resource cost estimate line allocation
          var costAllocations = context.CostCodeSet?.GetGroupResourceCostEstimateLineAllocations(costEstimateContext.ParentGroupResource.Id, costEstimateLine.Id);
          pushedResourceCodeAllocationLevel = itemContext.AllocationStack.PushAllocations(costAllocations);
        }
        else
        {
          // process cost schedule item cost estimate line cost allocation
          var definitiveCostAllocations = context.CostCodeSet?.GetCostScheduleCostEstimateLineCostAllocations(itemContext.CostScheduleItem.Id, costEstimateLine.Id, itemContext.IsDirectCostSchedule);
          pushedResourceCostEstimateLineCostAllocationLevel = itemContext.AllocationStack.PushAllocations(definitiveCostAllocations);
        }

        var jobpacExportRowModel = MapCostEstimateLineRow(context, itemContext, costEstimateContext, new JobpacExportCostEstimateLineContext(costEstimateLine, costEstimateLineCalculationResult), currentLevelPrefix, currentSequenceNumber);
        // This registers the row for mark-up lookups by later lines of the same estimate.
        costEstimateContext.RowsByLineId.Add(costEstimateLine.Id, jobpacExportRowModel);

        // A line that uses a group resource expands into that group's lines, scaled by this line's
        // calculated quantity (0 when null). This row's sequence number is recorded on the child
        // rows as their parent group.
        if (costEstimateLine.ResourceId.IsNotNullOrEmpty())
        {
          var groupResource = context.ResourcesById[costEstimateLine.ResourceId.Value] as IGroupResource;
          if (groupResource != null)
          {
            var groupResourceCalculationResultVar = (IGroupResourceCalculationResult)context.ResourceResultsById[costEstimateLine.ResourceId.Value];
            MapCostEstimate(
              context,
              itemContext,
              new JobpacExportCostEstimateContext(
                groupResource.CostEstimate,
                groupResourceCalculationResultVar.CostEstimateCalculationResult,
                costEstimateContext,
                costEstimateLineCalculationResult.CalculatedQuantity.GetValueOrDefault(),
                groupResource),
              currentLevelPrefix != null
                ? currentLevelPrefix + costEstimateLine.LineNumber + "."
                : "GR",
              jobpacExportRowModel.SequenceNumber);
          }
        }

        // At most one flag is set per line. The pop happens after the recursion so nested group
        // lines still see this line's allocation.
        if (pushedResourceCodeAllocationLevel | pushedResourceCostEstimateLineCostAllocationLevel)
        {
          itemContext.AllocationStack.Pop();
        }
      }
    }

    /// <summary>
    /// Adds one row for an estimate line and then applies this line's referenced usage as mark-up
    /// to the rows of the lines it draws on. Returns the new row.
    /// </summary>
    JobpacExportRowModel MapCostEstimateLineRow(JobpacExportContext context, JobpacExportCostScheduleItemContext itemContext, JobpacExportCostEstimateContext costEstimateContext, JobpacExportCostEstimateLineContext costEstimateLineContext, string currentLevelPrefix, int? currentSequenceNumber = null)
    {
      IResource resource = null;
      IResourceCalculationResult resourceCalculationResult = null;
      var resourceType = "";
      if (costEstimateLineContext.CostEstimateLine.ResourceId.IsNotNullOrEmpty())
      {
        // A resource id on the line must be present in both dictionaries.
        resource = context.ResourcesById[costEstimateLineContext.CostEstimateLine.ResourceId.Value];
        resourceCalculationResult = context.ResourceResultsById[costEstimateLineContext.CostEstimateLine.ResourceId.Value];
        resourceType = MapResourceType(resource.ResourceType, resource.FolderId, context);
      }

      decimal quantity;
      decimal rolledUpTotal;
      // For example, a resource quantity of 20 on a group with base quantity 10, used 3 times by
      // its parent, gives 20 / 10 * 3 = 6. At rate 50 that rolls up to 300.
      if (costEstimateContext.ParentGroupResource != null)
      {
        // Value(final) = Value(calculated) / BaseQuantity * ParentQuantity
        quantity = costEstimateLineContext.LineResult.ResourceQuantity.GetValueOrDefault() / costEstimateContext.EffectiveBaseQuantity * costEstimateContext.EffectiveParentQuantity;
        rolledUpTotal = quantity * costEstimateLineContext.LineResult.ResourceRate.GetValueOrDefault();
      }
      else
      {
        // Outside a group, the line's own quantity and total are used unchanged.
        quantity = costEstimateLineContext.LineResult.ResourceQuantity.GetValueOrDefault();
        rolledUpTotal = costEstimateLineContext.LineResult.Total.GetValueOrDefault();
      }

      var directCostScheduleItem = itemContext.CostScheduleItem as IDirectCostScheduleItem;

      var isHidden = directCostScheduleItem != null && directCostScheduleItem.IsHidden;

      // Lines without a resource become text rows, marked "CM" and "TEXT". The line number
      // continues the item's shared counter.
      var jobpacExportRowModel = new JobpacExportRowModel
      {
        InternalParentGroupResourceSequenceNumber = costEstimateContext.ParentGroupResource == null ? null : currentSequenceNumber,

        SequenceNumber = ++context.SequenceNumber,
        ItemCode = (itemContext.IsDirectCostSchedule && !isHidden) ? string.Empty : "9000",
        ItemNumber = itemContext.CostScheduleItem.ItemNumber,
        CostEstimateLineNumber = ++itemContext.CostScheduleItemCostEstimateLineNumber,
        Description = currentLevelPrefix + costEstimateLineContext.CostEstimateLine.LineNumber.ToString(CultureInfo.InvariantCulture),
        MarginPercentNotUsed = "00000",
        ResourceNotUsed = "",
        Quantity = Round(quantity),
        Unit = resource != null ? resource.Unit : string.Empty,
        SellRateOrResourceRate = Round(costEstimateLineContext.LineResult.ResourceRate),
        OverheadSpread = decimal.Zero,
        MarginSpread = decimal.Zero,
        ResourceType = resourceType,
        ResourceName = resource != null ? resource.Name : null,
        InternalResourceName = resource != null ? resource.Name : null,
        JobpacForecastingMethod = resource == null ? "CM" : string.Empty,
        ParentSequenceNumber = null,
        JobpacHeading = resource == null ? "TEXT" : string.Empty,
        JobpacItemType = string.Empty
      };

      if (resource != null && resource.ResourceType == ResourceType.Group)
      {
        // Group rows show the group name, rounded rate and unit, and carry no total or cost code.
        // ResourceName is cleared, but InternalResourceName keeps the name for later lookups.
        jobpacExportRowModel.Description += $" GR {resource.Name} (BR {Round(resourceCalculationResult.CalculatedRate)} / {resource.Unit})";
        jobpacExportRowModel.ResourceName = string.Empty;
        jobpacExportRowModel.JobpacForecastingMethod = "CM";
        jobpacExportRowModel.JobpacHeading = "TEXT";
      }
      else
      {
        // Only non-group rows carry a total, and only rows with a resource get a cost code.
        jobpacExportRowModel.Total = Round(rolledUpTotal);
        jobpacExportRowModel.CostCode = resource != null ? MapCostCode(itemContext.AllocationStack) : string.Empty;
      }

      if (!string.IsNullOrWhiteSpace(costEstimateLineContext.CostEstimateLine.Formula))
      {
        // The formula is written after " =" with the referenced define values injected by the
        // translator.
        jobpacExportRowModel.Description += " =" + _formulaTranslatorDomainService.InjectReferenceValues(costEstimateLineContext.CostEstimateLine.Formula, costEstimateLineContext.LineResult.ReferencedDefines.ToDictionary(k => k.Key, v => v.Value));
      }
      if (!string.IsNullOrWhiteSpace(costEstimateLineContext.CostEstimateLine.Description))
      {
        jobpacExportRowModel.Description += " " + costEstimateLineContext.CostEstimateLine.Description;
      }
      // Cleaning runs after every part has been appended, so control characters from the formula
      // or description are removed too.
      jobpacExportRowModel.Description = CleanString(jobpacExportRowModel.Description);

      context.Rows.Add(jobpacExportRowModel);

      // These name lookups are rebuilt for each line. Two resources or results sharing a name
      // would make ToDictionary throw.
      var resourceIdsByName = context.ResourcesById.Values.ToDictionary(r => r.Name, r => r.Id);
      var resourceResultsByName = context.ResourceResultsById.Values.ToDictionary(r => r.Name);

      // Unlike MapCostEstimate, these results are keyed by Id, which is the key used in
      // ReferencedLineResourceUsage.
      var resultsById = costEstimateContext.CostEstimateCalculationResult.LineResults.ToDictionaryWithCapacity(i => i.Id, i => i);

      var compositeReferencedResourceUsage = new Dictionary<Guid, ResourceUsage>();
      // Referenced usage is flattened to leaf lines, starting from the highest line number, and
      // the amounts are summed per leaf line.
      foreach (var referencedUsagePair in costEstimateLineContext.LineResult.ReferencedLineResourceUsage.OrderByDescending(i => resultsById[i.Key].LineNumber))
      {
        var referencedLineResult = resultsById[referencedUsagePair.Key];
        AddUsageToConsolidatedReferencedUsage(referencedLineResult, compositeReferencedResourceUsage, referencedUsagePair.Value, resultsById);
      }

      // Each leaf line's row grows by its share of the usage. Rows without an internal resource
      // name get no mark-up.
      foreach (var referencedUsagePair in compositeReferencedResourceUsage)
      {
        var referencedRow = costEstimateContext.RowsByLineId[referencedUsagePair.Key];
        
        if (!string.IsNullOrWhiteSpace(referencedRow.InternalResourceName))
        {
          var referencedResourceResult = context.ResourceResultsById.Values.FirstOrDefault(r => string.Equals(r.Name, referencedRow.InternalResourceName, StringComparison.CurrentCulture));
          if (referencedResourceResult.ResourceType == ResourceType.Group)
          {
            // A group row marks up itself and then its component rows.
            ProcessGroupResourceMarkUp(context, referencedRow, referencedUsagePair.Value, resourceResultsByName, resourceIdsByName, costEstimateContext.EffectiveParentQuantity);
          }
          else
          {
            ApplyMarkUp(referencedUsagePair.Value, referencedRow, referencedResourceResult, resourceIdsByName, costEstimateContext.EffectiveParentQuantity);
          }
        }
      }

      return jobpacExportRowModel;
    }

    /// <summary>
    /// A line that references nothing takes the usage directly. Otherwise the usage is split across
    /// the lines it references, in proportion to each one's share per resource and unit key, and
    /// each share is pushed down the same way.
    /// </summary>
    void AddUsageToConsolidatedReferencedUsage(ICostEstimateLineCalculationResult referencedResult, Dictionary<Guid, ResourceUsage> consolidatedReferencedUsage, ResourceUsage usageToApply, Dictionary<Guid, ICostEstimateLineCalculationResult> resultsById)
    {
      if (!referencedResult.ReferencedLineResourceUsage.Any())
      {
        consolidatedReferencedUsage.GetOrAdd(referencedResult.Id, guid => new ResourceUsage())
          .AddFactoredQuantities(new[] { usageToApply }, decimal.One, decimal.One, false);
      }
      else
      {
        // The total is summed over all referenced usages. A key with a zero total yields 0 so the
        // division is skipped.
        var totalReferencedResourceUsage = new ResourceUsage(referencedResult.ReferencedLineResourceUsage.Values, decimal.One, false);
        foreach (var referencedUsage in referencedResult.ReferencedLineResourceUsage)
        {
          var proportionalUsage =
            new ResourceUsage(
              usageToApply.ResourceQuantities.ToDictionaryWithCapacity(
                i => i.Key,
                i =>
                {
                  var totalQuantity = totalReferencedResourceUsage.ResourceQuantities.GetValueOrDefault(i.Key);
                  if (totalQuantity == decimal.Zero)
                  {
                    return decimal.Zero;
                  }

                  // For example, usage 12 of resource R on a line that references A with 3 R and B
                  // with 1 R gives A 3 / 4 * 12 = 9 and B 3.
                  return
                    referencedUsage.Value.ResourceQuantities.GetValueOrDefault(i.Key)
                    / totalQuantity * i.Value;
                }),
              usageToApply.UnitQuantities.ToDictionaryWithCapacity(
                i => i.Key,
                i =>
                {
                  var totalQuantity = totalReferencedResourceUsage.UnitQuantities.GetValueOrDefault(i.Key);
                  if (totalQuantity == decimal.Zero)
                  {
                    return decimal.Zero;
                  }

                  return
                    referencedUsage.Value.UnitQuantities.GetValueOrDefault(i.Key)
                    / totalQuantity * i.Value;
                }));

          AddUsageToConsolidatedReferencedUsage(resultsById[referencedUsage.Key], consolidatedReferencedUsage, proportionalUsage, resultsById);
        }
      }
    }

    /// <summary>
    /// Rows with zero quantity are left unchanged, which also avoids dividing by zero.
    /// </summary>
    private static void ApplyMarkUp(ResourceUsage referencedLineResourceUsage, JobpacExportRowModel referencedRow, IResourceCalculationResult referencedRowResourceResult, Dictionary<string, Guid> resourceIdsByName, decimal? parentQuantity)
    {
      if (referencedRow.Quantity == decimal.Zero)
      {
        return;
      }

      // A null parent quantity counts as 0, so no extra quantity is added. The row's resource must
      // have an entry in the usage, or the lookup throws.
      var pcQuantity = referencedLineResourceUsage.ResourceQuantities[resourceIdsByName[referencedRow.ResourceName]] * parentQuantity.GetValueOrDefault();
      // For example, row quantity 40, usage 2 and parent quantity 3 give 6 extra at 15 percent.
      // The description keeps the original 40, and the quantity becomes 46.
      var pcPercentage = Round(pcQuantity / referencedRow.Quantity) * 100m;
      referencedRow.Description += $" (OQ {referencedRow.Quantity}), {pcPercentage}%";
      referencedRow.Quantity += pcQuantity;
      // The total rises by the extra quantity times the resource's calculated rate.
      referencedRow.Total = referencedRow.Total + pcQuantity * referencedRowResourceResult.CalculatedRate;
    }

    /// <summary>
    /// Marks up a group row's quantity but not its total, because group rows carry none. The same
    /// usage is then passed to every component row recorded under this row's sequence number,
    /// recursing through nested groups.
    /// </summary>
    private static void ProcessGroupResourceMarkUp(JobpacExportContext context, JobpacExportRowModel referencedRow, ResourceUsage referencedLineResourceUsage, IDictionary<string, IResourceCalculationResult> resourceResultsByName, Dictionary<string, Guid> resourceIdsByName, decimal? parentQuantity)
    {
      var referencedRows =
        context.Rows
          .Where(r => r.InternalParentGroupResourceSequenceNumber == referencedRow.SequenceNumber)
          .OrderBy(r => r.SequenceNumber)
          .ToArray();

      if (referencedRow.Quantity == decimal.Zero)
      {
        return;
      }

      // InternalResourceName is used because group rows have ResourceName cleared.
      var pcQuantity = referencedLineResourceUsage.ResourceQuantities[resourceIdsByName[referencedRow.InternalResourceName]] * parentQuantity.GetValueOrDefault();
      var pcPercentage = Round(pcQuantity / referencedRow.Quantity) * 100m;
      referencedRow.Description += $" (OQ {referencedRow.Quantity}), {pcPercentage}%";
      referencedRow.Quantity += pcQuantity;

      foreach (var row in referencedRows)
      {
        if (!string.IsNullOrWhiteSpace(row.InternalResourceName))
        {
          var resource = resourceResultsByName[row.InternalResourceName];
          if (resource.ResourceType == ResourceType.Group)
          {
            ProcessGroupResourceMarkUp(context, row, referencedLineResourceUsage, resourceResultsByName, resourceIdsByName, parentQuantity);
          }
          else
          {
            ApplyMarkUp(referencedLineResourceUsage, row, resource, resourceIdsByName, parentQuantity);
          }
        }
      }
    }

    private static string CleanString(string value)
    {
      // Null, empty or whitespace-only input becomes an empty string.
      if (string.IsNullOrWhiteSpace(value))
      {
        return string.Empty;
      }

      // remove control characters (like newline and tab) from value as jobpac chokes on them in the export file
      return new string(value
        .Where(c => !char.IsControl(c))
        .ToArray());
    }

    private static decimal Round(decimal? value)
    {
      // A null value becomes 0. Values are kept to four decimals with midpoints rounded away from
      // zero, so 1.23455 becomes 1.2346.
      return Math.Round(value.GetValueOrDefault(), 4, MidpointRounding.AwayFromZero);
    }

    private static string MapCostCode(Stack<ICodeAllocation[]> allocations)
    {
      // A Stack enumerates from its top, so the code is the first allocation of the most recently
      // pushed level. An empty stack gives an empty code.
      return allocations.Any()
        ? allocations.First().First().Code.Name.Trim()
        : string.Empty;
    }

    private static string MapResourceType(ResourceType resourceType, Guid folderId, JobpacExportContext context)
    {
      // Every non-group resource's folder must have a mapping, or the indexer throws.
      return resourceType == ResourceType.Group
        ? string.Empty
        : context.TypeCategoryMapping[folderId];
    }

    private static string MapForecastingMethod(ICostScheduleItem costScheduleItem)
    {
      // Checks run in priority order: rate-only, then text-only, then provisional. Other items get
      // "LS" only when their quantity is non-zero.
      if (costScheduleItem.ItemType == CostScheduleItemType.RateOnly)
        return "RO";
      if (costScheduleItem.Mode == CostScheduleItemMode.TextOnly)
        return "CM";
      if (costScheduleItem.Mode == CostScheduleItemMode.Provisional)
        return string.Empty;
      return costScheduleItem.Quantity.GetValueOrDefault() != decimal.Zero ? "LS" : string.Empty;
    }

    private static string MapHeading(JobpacExportCostScheduleItemContext itemContext, JobpacExportContext context)
    {
      if (itemContext.CostScheduleItem.Mode == CostScheduleItemMode.TextOnly)
      {
        return "TEXT";
      }

      // A parent is labelled "PARENT" only when its own schedule lists children for it.
      var isItemParent = context.IsItemParent(itemContext.IsDirectCostSchedule, itemContext.CostScheduleItem.Id);

      if (isItemParent)
      {
        if (itemContext.IsDirectCostSchedule && context.DirectCostScheduleByParentId[itemContext.CostScheduleItem.Id].Any())
          return "PARENT";

        if (!itemContext.IsDirectCostSchedule && context.OverheadCostScheduleByParentId[itemContext.CostScheduleItem.Id].Any())
          return "PARENT";
      }

      return string.Empty;
    }

    private static string MapItemType(ICostScheduleItem costScheduleItem)
    {
      // Provisional mode wins over rate-only. Every other item gets an empty type.
      if (costScheduleItem.Mode == CostScheduleItemMode.Provisional)
        return "PS";

      if (costScheduleItem.ItemType == CostScheduleItemType.RateOnly)
        return "RO";

      return string.Empty;
    }
  }
}
