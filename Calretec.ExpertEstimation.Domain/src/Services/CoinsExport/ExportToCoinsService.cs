/*
 * Turns a project's direct and overhead cost schedules into a flat list of numbered export rows.
 * ExportProject stores the project id and options first, and every lazily loaded property then
 * reads its repository once and caches the result on the instance. Cost schedule items are
 * filtered, stripped of effectively excluded items, ordered by line number and joined with
 * resource quantities allocated per code from the chosen code set. Each item becomes a primary
 * row, carrying its first resource usage if it has one, followed by one row per further usage.
 * Because the caches and the row counter live on the instance, a second ExportProject call on the
 * same instance reuses the first call's data and keeps counting rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CoinsExport.Filters;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Coins;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport;

public sealed class ExportToCoinsService : DomainService, IExportToCoinsService
{
  private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
  private readonly ICodeSetRepository _codeSetRepository;
  private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
  private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
  private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
  private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
  private readonly IResourceScheduleRepository _resourceScheduleRepository;
  private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
  private readonly ISpreadResultsRepository _spreadResultsRepository;

  public ExportToCoinsService(
    ICodeSetAllocationsRepository codeSetAllocationsRepository,
    ICodeSetRepository codeSetRepository,
    IDirectCostScheduleRepository directCostScheduleRepository,
    IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
    IOverheadCostScheduleRepository overheadCostScheduleRepository,
    IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
    IResourceScheduleRepository resourceScheduleRepository,
    IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
    ISpreadResultsRepository spreadResultsRepository)
  {
    _codeSetAllocationsRepository = codeSetAllocationsRepository;
    _codeSetRepository = codeSetRepository;
    _directCostScheduleRepository = directCostScheduleRepository;
    _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
    _overheadCostScheduleRepository = overheadCostScheduleRepository;
    _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
    _resourceScheduleRepository = resourceScheduleRepository;
    _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
    _spreadResultsRepository = spreadResultsRepository;
  }

  /// <summary>
  /// Set only by Initialize; every lazy property reads it, so Initialize must run before any of
  /// them is touched.
  /// </summary>
  private CoinsExportDto _options = null!;
  private Guid _projectId;

  /// <summary>
  /// Passed to every repository read below except the spread results read, which passes true
  /// directly.
  /// </summary>
  private bool _skipCache = true;
  /// <summary>
  /// Shared by primary and resource rows across both schedules, so numbering runs 1, 2, 3… through
  /// direct items and then on through overhead items.
  /// </summary>
  private int _rowIndex = 1;

  /// <summary>
  /// Nested map of schedule item id, then code id, then resource id, to the summed quantity for the
  /// selected code set.
  /// </summary>
  private IDictionary<Guid, Dictionary<Guid, Dictionary<Guid, decimal>>>? _allocationResults;
  /// <summary>
  /// Throws when the repository returns null or no allocation result matches the code set;
  /// SingleOrDefault also throws if more than one matches. Entries are flattened to (item, code,
  /// resource, quantity) tuples and summed, so two usages of the same resource under the same item
  /// and code with quantities 2 and 3 collapse to 5.
  /// </summary>
  private IDictionary<Guid, Dictionary<Guid, Dictionary<Guid, decimal>>> AllocationResults =>
    _allocationResults ??= (_codeSetAllocationsRepository
        .GetForRead(_projectId, _skipCache)
        ?.Items
        .SingleOrDefault(codeSetAllocationResult =>
          _options.CodeSetId is not null && codeSetAllocationResult.CodeSetId == _options.CodeSetId)
      ?? throw new CoinsExportServiceException(
        $"Code Set Results with Code Set Id '{_options.CodeSetId}' was not found."))
      .Items
      .SelectMany(codeAllocationResults => codeAllocationResults.ScheduleItemResourceUsage
        .SelectMany(resourceUsage => resourceUsage.Value.ResourceQuantities.Select(resourceQuantities => (
          ScheduleItemId: resourceUsage.Key,
          codeAllocationResults.CodeId,
          ResourceId: resourceQuantities.Key,
          ResourceQuantity: resourceQuantities.Value))))
      .Aggregate(new Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, decimal>>>(),
        (collation, summary) =>
        {
          // Inner maps are created on demand and written back each time, so a newly created level
          // is stored in the collation.
          var usageCodes = collation.GetValueOrDefault(summary.ScheduleItemId) ??
                           new Dictionary<Guid, Dictionary<Guid, decimal>>();
          var rq = usageCodes.GetValueOrDefault(summary.CodeId) ?? new Dictionary<Guid, decimal>();
          rq[summary.ResourceId] = rq.GetValueOrDefault(summary.ResourceId) + summary.ResourceQuantity;
          usageCodes[summary.CodeId] = rq;
          collation[summary.ScheduleItemId] = usageCodes;
          return collation;
        });

  private IReadOnlyDictionary<Guid, string>? _codeNamesById;
  /// <summary>
  /// Maps code ids to names for the selected code set; throws if the repository returns null or the
  /// code set is missing.
  /// </summary>
  private IReadOnlyDictionary<Guid, string> CodeNamesById =>
    _codeNamesById ??= _codeSetRepository.GetForRead(_projectId, _skipCache)
      ?.Items.SingleOrDefault(codeSet => codeSet.Id == _options.CodeSetId)
      ?.Items.ToDictionaryWithCapacity(code => code.Id, code => code.Name)
      ?? throw new CoinsExportServiceException($"Code Set with Id '{_options.CodeSetId}' was not found.");

  private IReadOnlyCollection<CostScheduleItemExportModel>? _directCostScheduleItems;
  /// <summary>
  /// The first access also loads AllocationResults, because ProcessCostScheduleItems reads it for
  /// each item.
  /// </summary>
  private IReadOnlyCollection<CostScheduleItemExportModel> DirectCostScheduleItems => _directCostScheduleItems ??=
    ProcessCostScheduleItems(
      _directCostScheduleRepository.GetForRead(_projectId, _skipCache).ItemsById.Values,
      _directCostScheduleCalculationResultsRepository.GetForRead(_projectId, _skipCache).ItemsById.Values);

  private IReadOnlyCollection<CostScheduleItemExportModel>? _overheadCostScheduleItems;
  private IReadOnlyCollection<CostScheduleItemExportModel> OverheadCostScheduleItems => _overheadCostScheduleItems ??=
    ProcessCostScheduleItems(
      _overheadCostScheduleRepository.GetForRead(_projectId, _skipCache).ItemsById.Values,
      _overheadCostScheduleCalculationResultsRepository.GetForRead(_projectId, _skipCache).ItemsById.Values);

  private IReadOnlyDictionary<Guid, IResource>? _resourcesById;
  private IReadOnlyDictionary<Guid, IResource> ResourcesById => _resourcesById ??=
    _resourceScheduleRepository.GetForRead(_projectId, _skipCache).GetResourcesOfTypeById<IResource>();

  private IReadOnlyDictionary<Guid, IResourceCalculationResult>? _resourceResultsById;
  private IReadOnlyDictionary<Guid, IResourceCalculationResult> ResourceResultsById => _resourceResultsById ??=
    _resourceScheduleCalculationResultsRepository.GetForRead(_projectId, _skipCache).ItemsById.AsReadOnly();

  private IDictionary<Guid, IDirectCostScheduleItemSpreadResult>? _spreadResults;
  /// <summary>
  /// Maps direct cost schedule item ids to spread results; only GrossValueFor reads it, for root
  /// items that are not provisional.
  /// </summary>
  private IDictionary<Guid, IDirectCostScheduleItemSpreadResult> SpreadResults => _spreadResults ??=
    _spreadResultsRepository.GetForRead(_projectId, true).ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById;

  /// <summary>
  /// Direct items are exported before overhead items, which fixes the row order and the row
  /// indexes.
  /// </summary>
  public CoinsExportModel ExportProject(Guid projectId, CoinsExportDto options)
  {
    Initialize(projectId, options);
    var exportModel = new CoinsExportModel();

    foreach (var costScheduleItem in DirectCostScheduleItems)
      exportModel.Rows.AddRange(ExportScheduleItem(costScheduleItem, CostScheduleType.DirectCostSchedule));

    foreach (var costScheduleItem in OverheadCostScheduleItems)
      exportModel.Rows.AddRange(ExportScheduleItem(costScheduleItem, CostScheduleType.OverheadCostSchedule));

    return exportModel;
  }

  /// <summary>
  /// The null check runs before any state is stored, so a rejected call leaves the previous project
  /// id and options in place.
  /// </summary>
  private void Initialize(Guid projectId, CoinsExportDto options)
  {
    if (options.CodeSetId is null)
      throw new CoinsExportServiceException("Code Set Id is null.");

    _projectId = projectId;
    _options = options;
  }

  private IReadOnlyCollection<CoinsExportRowModel> ExportScheduleItem(
    CostScheduleItemExportModel costScheduleItem, CostScheduleType scheduleType)
  {
    // Provisional items and items without usage give a single row with item data only; a
    // provisional item's usage is never exported, even if present.
    if (costScheduleItem.IsProvisional || !HasUsage(costScheduleItem))
      return new[] { ExportPrimaryRow(costScheduleItem, usage: null) };

    // Row order follows the enumeration order of the nested dictionaries, which is not sorted by
    // code or resource.
    var quantities = FlattenUsageTree(costScheduleItem.ResourceQuantitiesByCode).ToQueue();

    // For an item with three usages this yields three rows: the primary row with usage one, then
    // resource-only rows for usages two and three.
    var rows = new List<CoinsExportRowModel> { ExportPrimaryRow(costScheduleItem, quantities.Dequeue()) };

    while (quantities.Count != 0)
      rows.Add(ExportResourceRow(quantities.Dequeue()));

    return rows;
  }

  private CoinsExportRowModel ExportPrimaryRow(CostScheduleItemExportModel costScheduleItem, ResourceQuantityByCode? usage)
  {
    // Post-increment: the row takes the current index, then the counter moves on.
    var row = new CoinsExportRowModel { RowIndex = _rowIndex++ };
    SetScheduleItemData(costScheduleItem, row);

    if (usage is not null)
      SetResourceData(usage, row);

    return row;
  }

  private CoinsExportRowModel ExportResourceRow(ResourceQuantityByCode usage)
  {
    var row = new CoinsExportRowModel { RowIndex = _rowIndex++ };
    SetResourceData(usage, row);

    return row;
  }

  private static void SetScheduleItemData(CostScheduleItemExportModel costScheduleItem, CoinsExportRowModel row)
  {
    row.Description = costScheduleItem.Description;
    row.GrossValue = costScheduleItem.GrossValue;
    row.ItemCode = costScheduleItem.ItemCode;
    row.ItemUnit = costScheduleItem.Unit;
    row.LevelCodes = costScheduleItem.LevelCodes;
    row.LineNumber = costScheduleItem.LineNumber;
    row.Quantity = costScheduleItem.Quantity;
  }

  private void SetResourceData(ResourceQuantityByCode usage, CoinsExportRowModel row)
  {
    // Category and code come from resource user columns chosen in the options; a missing column id
    // or value gives an empty string.
    row.ResourceCategory = usage.UserColumnValue(_options.ResourceCategoryId);
    row.ResourceCode = usage.UserColumnValue(_options.ResourceCodeId);
    row.ResourceDescription = usage.Description;
    row.ResourceQuantity = usage.Quantity;
    row.ResourceRate = usage.Rate;
    row.ResourceUnit = usage.Unit;
    // WBS receives the code name resolved in FlattenUsageTree, which is empty when the code id was
    // not in the code set.
    row.WBS = usage.Code;
  }

  /// <summary>
  /// Produces one entry per (code, resource) pair and pairs the quantity with the resource's
  /// calculated rate. An unknown code id becomes an empty code, but an unknown resource or missing
  /// resource result aborts the whole export.
  /// </summary>
  private IReadOnlyCollection<ResourceQuantityByCode> FlattenUsageTree(
    Dictionary<Guid, Dictionary<Guid, decimal>> resourceQuantitiesByCode) =>
    resourceQuantitiesByCode.Aggregate(new List<ResourceQuantityByCode>(), (flattenedTree, resourceQuantitiesForCode) =>
    {
      var (codeId, quantities) = resourceQuantitiesForCode;

      if (!CodeNamesById.TryGetValue(codeId, out var code))
        code = string.Empty;

      foreach (var (resourceId, quantity) in quantities)
      {
        if (!ResourcesById.TryGetValue(resourceId, out var resource))
          throw new CoinsExportServiceException("Resource not found for resource usage");

        if (!ResourceResultsById.TryGetValue(resourceId, out var resourceResults))
          throw new CoinsExportServiceException("Resource result not found for resource usage");

        flattenedTree.Add(new ResourceQuantityByCode(code, resource, quantity, resourceResults.CalculatedRate));
      }

      return flattenedTree;
    });

  private IReadOnlyCollection<CostScheduleItemExportModel> ProcessCostScheduleItems(
    IEnumerable<ICostScheduleItem> costScheduleItems, IEnumerable<ICostScheduleItemCalculationResult> calculationResults)
  {
    // This query is deferred, so it is re-enumerated for every Contains call in the filter below.
    var effectiveExclusions = calculationResults
      .Where(calculationResult => calculationResult.IsEffectivelyExcluded)
      .Select(calculationResult => calculationResult.Id);

    // A null item quantity becomes 0. An item with no allocation entry gets null, which leaves its
    // usage empty.
    var lineItems = ValidCoinsExportCostScheduleItemsFilter.Filter(costScheduleItems)
      .Where(costScheduleItem => !effectiveExclusions.Contains(costScheduleItem.Id))
      .OrderBy(i => i.LineNumber)
      .Select(costScheduleItem => new CostScheduleItemExportModel(
        costScheduleItem.Id,
        costScheduleItem.Description,
        GrossValueFor(costScheduleItem),
        ItemCodeFor(costScheduleItem),
        LevelCodesFor(costScheduleItem),
        costScheduleItem.LineNumber,
        costScheduleItem.Mode,
        costScheduleItem.EffectiveParentId,
        costScheduleItem.Quantity ?? 0,
        AllocationResults.GetValueOrDefault(costScheduleItem.Id),
        costScheduleItem.Unit))
      .ToArray();

    // Collects every parent id so that an item which parents another exported item is kept even
    // without usage or value, and the hierarchy stays intact. When children are rolled up the list
    // is empty, so only usage and value decide.
    var childParents = _options.IncludeChildItems
      ? lineItems.Select(costScheduleItem => costScheduleItem.ParentId).ToArray()
      : Array.Empty<Guid>();

    // When children are not exported, only root items survive and each descendant's usage is
    // merged into its root ancestor. A descendant with an ancestor that was filtered out or
    // excluded has its usage dropped.
    var exportItems = _options.IncludeChildItems
      ? lineItems
      : RollUpChildren(lineItems);

    // An item survives only if it has resource usage, a positive gross value, or, when child items
    // are exported, children among the line items.
    return exportItems.Where(costScheduleItem =>
        HasUsage(costScheduleItem) || HasValue(costScheduleItem) || childParents.Contains(costScheduleItem.Id))
      .ToArray();
  }

  /// <summary>
  /// Overhead items and non-root items always get zero. Root provisional direct items use their
  /// provisional sum, and other root items use the spread sell rate; a missing sum or spread result
  /// gives 0.
  /// </summary>
  private decimal GrossValueFor(ICostScheduleItem costScheduleItem)
  {
    if (costScheduleItem is IOverheadCostScheduleItem || !costScheduleItem.IsRoot)
      return decimal.Zero;

    return costScheduleItem is IDirectCostScheduleItem { Mode: CostScheduleItemMode.Provisional } directCostScheduleItem
      ? directCostScheduleItem.ProvisionalSum ?? 0
      : SpreadResults.GetValueOrDefault(costScheduleItem.Id)?.SellRate ?? 0;
  }

  /// <summary>
  /// Builds a map from level number to the item's value in that level's user column. Levels with no
  /// column id are skipped, but a configured column missing on the item aborts the export.
  /// </summary>
  private Dictionary<int, string> LevelCodesFor(ICostScheduleItem costScheduleItem) =>
    _options.LevelCodeIds.Aggregate(new Dictionary<int, string>(), (levelCodeMap, kvp) =>
    {
      var (level, levelId) = kvp;

      if (levelId is null)
        return levelCodeMap;

      if (!costScheduleItem.UserColumnValues.TryGetValue(levelId.Value, out var code))
        throw new CoinsExportServiceException(
          $"No user defined column value found for item '{costScheduleItem.Id}'");

      levelCodeMap.Add(level, code);
      return levelCodeMap;
    });

  /// <summary>
  /// An empty ItemCodeId means the item number is used instead of a user column value.
  /// </summary>
  private string ItemCodeFor(ICostScheduleItem costScheduleItem) =>
    _options.ItemCodeId != Guid.Empty
      ? costScheduleItem.UserColumnValues.GetValueOrDefault(_options.ItemCodeId)
      : costScheduleItem.ItemNumber;

  /// <summary>
  /// Mutates the root models in place through AddQuantities and returns only the roots. For root R,
  /// child C under R and grandchild G under C, the usage of both C and G is merged into R.
  /// </summary>
  private static IReadOnlyCollection<CostScheduleItemExportModel> RollUpChildren(
    CostScheduleItemExportModel[] costScheduleItems)
  {
    var directory = costScheduleItems.ToDictionaryWithCapacity(costScheduleItem => costScheduleItem.Id);

    var parents = costScheduleItems
      .Where(costScheduleItem => costScheduleItem.IsRoot)
      .ToArray();

    foreach (var child in costScheduleItems.Where(costScheduleItem => !costScheduleItem.IsRoot).ToArray())
      if (TryGetEffectiveParent(child, directory, out var effectiveParent))
        foreach (var (codeId, quantities) in child.ResourceQuantitiesByCode)
          effectiveParent!.AddQuantities(codeId, quantities);

    return parents;
  }

  /// <summary>
  /// Walks up parent ids until it reaches a root. It returns false when the chain reaches an id
  /// that is not among the line items, for example a parent that was filtered out or excluded.
  /// </summary>
  private static bool TryGetEffectiveParent(
    CostScheduleItemExportModel costScheduleItem, Dictionary<Guid, CostScheduleItemExportModel> directory,
    out CostScheduleItemExportModel? parent)
  {
    // Root items themselves never reach this method, so an empty parent id here only arises from a
    // non-root item whose chain breaks.
    parent = directory.GetValueOrDefault(costScheduleItem.ParentId);
    while (parent is not null && !parent.IsRoot)
      parent = directory.GetValueOrDefault(parent.ParentId);
    return parent is not null;
  }

  /// <summary>
  /// Empty usage means no code has any resource entry, either because no allocation existed or
  /// because the merged map stayed empty.
  /// </summary>
  private static bool HasUsage(CostScheduleItemExportModel costScheduleItem) =>
    costScheduleItem.ResourceQuantitiesByCode.Any();

  /// <summary>
  /// Strictly greater than zero, so zero and negative gross values count as no value.
  /// </summary>
  private static bool HasValue(CostScheduleItemExportModel costScheduleItem) => costScheduleItem.GrossValue > decimal.Zero;

  /// <summary>
  /// One flattened usage entry: a code name, a resource, its quantity and its calculated rate.
  /// </summary>
  private sealed class ResourceQuantityByCode
  {
    private readonly IResource _resource;

    public ResourceQuantityByCode(string code, IResource resource, decimal quantity, decimal rate)
    {
      _resource = resource;

      Code = code;
      Quantity = quantity;
      Rate = rate;
    }

    public string Code { get; }

    /// <summary>
    /// Falls back to the resource name when the description is null, empty or whitespace.
    /// </summary>
    public string Description => _resource.Description.IsNullOrWhiteSpace()
      ? _resource.Name
      : _resource.Description!;

    public decimal Quantity { get; }
    public decimal Rate { get; }
    public string Unit => _resource.Unit;

    /// <summary>
    /// A null column id or a resource without a value for that column gives an empty string rather
    /// than an exception.
    /// </summary>
    public string UserColumnValue(Guid? userDefinedColumnId)
    {
      if (userDefinedColumnId is null)
        return string.Empty;

      return _resource.UserColumnValues.TryGetValue(userDefinedColumnId.Value, out var userDefinedColumnValue)
        ? userDefinedColumnValue
        : string.Empty;
    }
  }

  /// <summary>
  /// Per-item export data. Allocation entries are copied into its own outer dictionary, so codes
  /// added during roll-up change this model's map and not the cached AllocationResults map.
  /// </summary>
  private sealed class CostScheduleItemExportModel
  {
    private readonly CostScheduleItemMode _mode;
    public Dictionary<Guid, Dictionary<Guid, decimal>> ResourceQuantitiesByCode { get; } = new();

    public CostScheduleItemExportModel(Guid id, string description, decimal grossValue, string itemCode,
      Dictionary<int, string> levelCodes, int lineNumber, CostScheduleItemMode mode, Guid parentId, decimal quantity, 
      Dictionary<Guid, Dictionary<Guid, decimal>>? resourceQuantitiesByCode, string unit)
    {
      _mode = mode;

      Description = description;
      GrossValue = grossValue;
      Id = id;
      ItemCode = itemCode;
      LevelCodes = levelCodes;
      LineNumber = lineNumber;
      ParentId = parentId;
      Quantity = quantity;

      // Items without allocation results keep the empty dictionary created by the property
      // initializer.
      if (resourceQuantitiesByCode is not null)
        ResourceQuantitiesByCode.AddRange(resourceQuantitiesByCode);

      Unit = unit;
    }

    public string Description { get; }
    public decimal GrossValue { get; }
    public Guid Id { get; }
    public bool IsProvisional => _mode == CostScheduleItemMode.Provisional;
    /// <summary>
    /// An empty parent id marks a root. The value passed in is the item's EffectiveParentId.
    /// </summary>
    public bool IsRoot => ParentId == Guid.Empty;
    public string ItemCode { get; }
    public Dictionary<int, string> LevelCodes { get; }
    public int LineNumber { get; }
    public Guid ParentId { get; }
    public decimal Quantity { get; }
    public string Unit { get; }

    /// <summary>
    /// For a code already present, quantities are summed per resource: existing {r1: 2} plus {r1:
    /// 3, r2: 1} gives {r1: 5, r2: 1}. For a new code, the given dictionary itself is stored under
    /// that code.
    /// </summary>
    public void AddQuantities(Guid codeId, Dictionary<Guid, decimal> resourceQuantities)
    {
      if (ResourceQuantitiesByCode.TryGetValue(codeId, out var existingResourceQuantities))
        foreach (var (resourceId, quantity) in resourceQuantities)
          existingResourceQuantities[resourceId] = existingResourceQuantities.GetValueOrDefault(resourceId) + quantity;
      else
        ResourceQuantitiesByCode[codeId] = resourceQuantities;
    }
  }

  private class CoinsExportServiceException : ExpertEstimationException
  {
    /// <summary>
    /// Every message is prefixed, so callers see for example "Could not export project: Code Set Id
    /// is null."
    /// </summary>
    public CoinsExportServiceException(string message)
      : base("Could not export project: " + message)
    {
    }
  }
}
