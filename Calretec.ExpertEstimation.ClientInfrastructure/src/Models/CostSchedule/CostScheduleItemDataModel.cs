/*
 * Holds the client-side state of one cost schedule item, built from an entity DTO and later
 * refreshed from a calculation result DTO. The constructor copies the item's stored fields and
 * copies the DTO's collections into new ones. UpdateModelWithItemResult replaces every calculated
 * value, such as rates, totals, resource usage, formula references and carbon usage. It also sums
 * per-resource escalation totals into per-resource-type totals using a resource-to-type map
 * supplied by the caller. Mode-based flags decide whether the item counts as standard, as
 * allocatable or as having cost estimate lines, and a de-duplicated list tracks linked item notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

public abstract class CostScheduleItemDataModel : ICostScheduleItemDataModel, IManageItemNoteLinks
{
    /// <summary>
    /// Backs LinkedItemNoteIds, which exposes it only as an enumerable; it changes only in the
    /// constructor and through AddItemNoteLink and RemoveItemNoteLink.
    /// </summary>
    private readonly IList<Guid> _linkedItemNoteIds = new List<Guid>();


    /// <summary>
    /// Pre-seeded with a null entry for every non-group resource type, so the grid can read any
    /// type's key before the first result update.
    /// </summary>
    public Dictionary<ResourceType, decimal?> ResourceTypeEscalationTotals { get; } = CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)null);

    public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateEscalationTotals { get; } = CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)null);

    public ResourceUsageDataModel ResourceUsage { get; set; } = new ResourceUsageDataModel();
    public ResourceUsageDataModel CombinedResourceUsage { get; set; } = new ResourceUsageDataModel();

    /// <summary>
    /// Empty until a result update turns the result's start/end pairs into ranges.
    /// </summary>
    public IEnumerable<Range<int>> FormulaItemNumberReferences { get; set; } = [];

    public Dictionary<string, IReferenceDefine> ReferencedDefines { get; set; } = new();

    public IDictionary<Guid, decimal> EscalationTotalByResourceId { get; set; } = new Dictionary<Guid, decimal>();
    public IDictionary<Guid, decimal> CostEstimateEscalationTotalByResourceId { get; set; } = new Dictionary<Guid, decimal>();

    /// <summary>
    /// Takes only persisted fields from the DTO; calculated values such as EstimatedRate,
    /// ResourceTypeTotals and CostEstimateSummary stay null until UpdateModelWithItemResult runs.
    /// </summary>
    protected CostScheduleItemDataModel(CostScheduleItemEntityDto entityDto)
    {
        Id = entityDto.Id;
        ParentId = entityDto.ParentId;
        EffectiveParentId = entityDto.EffectiveParentId;

        // Null or empty note ids leave the list empty instead of failing on enumeration.
        if (!entityDto.LinkedItemNoteIds.IsNullOrEmpty())
        {
            _linkedItemNoteIds.AddRange(entityDto.LinkedItemNoteIds.ToArray());
        }

        LineNumber = entityDto.LineNumber;
        ItemNumber = entityDto.ItemNumber;
        Description = entityDto.Description;
        Unit = entityDto.Unit;
        ResourceId = entityDto.ResourceId;
        Formula = entityDto.Formula;
        // ToDictionary builds a new dictionary, so later edits to the model's column values do not
        // change the DTO's collection; null or empty input gives an empty one.
        UserColumnValues = entityDto.UserColumnValues.IsNullOrEmpty() ? [] : entityDto.UserColumnValues.ToDictionary(k => k.Key, v => v.Value);
        MarginValue = entityDto.MarginValue;
        Quantity = entityDto.Quantity;
        // OriginalQuantity starts equal to Quantity; nothing shown here updates it when Quantity
        // changes later.
        OriginalQuantity = entityDto.Quantity;
        EstimatedQuantity = entityDto.EstimatedQuantity;
        TotalPercentageAllocated = entityDto.TotalPercentageAllocated;
        Duration = entityDto.Duration;
        // Copied like UserColumnValues, so a null DTO collection still yields a usable empty
        // dictionary.
        DirectCostScheduleAllocations = entityDto.DirectCostScheduleAllocations.IsNullOrEmpty() ? new Dictionary<Guid, decimal?>() : entityDto.DirectCostScheduleAllocations.ToDictionary(k => k.Key, v => v.Value);
        ExcludedFromProject = entityDto.ExcludedFromProject;
        AreEstimateFieldsReadOnly = entityDto.AreEstimateFieldsReadOnly;
        IsQuantityReadOnly = entityDto.IsQuantityReadOnly;
        IsEstimatedQuantityReadOnly = entityDto.IsEstimatedQuantityReadOnly;
        IsDurationReadOnly = entityDto.IsDurationReadOnly;
        IsFormulaReadOnly = entityDto.IsFormulaReadOnly;
        IsEligibleForProrata = entityDto.IsEligibleForProrata;

        Underline = entityDto.Underline;
        Italics = entityDto.Italics;
        Bold = entityDto.Bold;
        HasPreceedingPageBreak = entityDto.HasPreceedingPageBreak;
        IsQuoted = entityDto.IsQuoted;
        AnticipatedRate = entityDto.AnticipatedRate;
        AnticipatedTotal = entityDto.AnticipatedTotal;
        Highlight = entityDto.Highlight;

        ItemState = entityDto.ItemState;
        ItemType = entityDto.ItemType;
        Mode = entityDto.Mode;
        ItemWeighting = entityDto.ItemWeighting;
        ApplyMarginToType = entityDto.ApplyMarginToType;
        MarginType = entityDto.MarginType;
        DurationType = entityDto.DurationType;
        AnticipatedPercentageDifference = entityDto.AnticipatedPercentageDifference;
    }

    public Guid Id { get; }
    public Guid ParentId { get; set; }
    public Guid? ResourceId { get; set; }
    public Guid EffectiveParentId { get; set; }
    public IEnumerable<Guid> LinkedItemNoteIds => _linkedItemNoteIds;
    public int LineNumber { get; set; }
    public int AncestryDepth { get; set; }
    public string ItemNumber { get; set; }
    public string Description { get; set; }
    public string Unit { get; set; }
    public string ResourceName { get; set; }
    public string Formula { get; set; }
    public string FormulaError { get; set; }

    public string ExpandedFormula { get; set; }

    public Dictionary<Guid, string> UserColumnValues { get; set; }
    public decimal MarginValue { get; set; }

    /// <summary>
    /// Set only by UpdateModelWithItemResult; null until the first result arrives.
    /// </summary>
    public decimal? EstimatedRate { get; private set; }

    public decimal? EstimatedTotal { get; private set; }

    public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; private set; }

    public decimal? CostEstimateEstimatedRate { get; private set; }

    public decimal? CostEstimateEstimatedTotal { get; private set; }

    public decimal? ItemAnticipatedRate { get; private set; }

    public decimal? ItemAnticipatedTotal { get; private set; }

    public decimal? ItemAnticipatedPercentageDifference { get; set; }
    public decimal? AnticipatedPercentageDifference { get; set; }

    public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; private set; }

    /// <summary>
    /// A flag indicating that the formula is a simple summation of other items, meaning it should NOT contribute to any totals itself.
    /// </summary>
    public bool IsSummationFormula { get; set; }

    /// <summary>
    /// Has no initializer and is not set in the constructor, so it is null until a result update,
    /// after which it is never null.
    /// </summary>
    public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; private set; }

    public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; private set; }

    public CostEstimateSummaryModel CostEstimateSummary { get; set; }

    public decimal? Quantity { get; set; }
    public decimal? OriginalQuantity { get; set; }

    public decimal? EstimatedQuantity { get; set; }
    public decimal? TotalPercentageAllocated { get; set; }
    public decimal? Duration { get; set; }

    public IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; set; }
    public bool ExcludedFromProject { get; set; }

    public bool AreEstimateFieldsReadOnly { get; set; }
    public bool IsQuantityReadOnly { get; set; }
    public bool IsEstimatedQuantityReadOnly { get; set; }
    public bool IsDurationReadOnly { get; set; }
    public bool IsFormulaReadOnly { get; set; }
    public bool IsEligibleForProrata { get; set; }
    public bool IsParent { get; set; }

    public bool Underline { get; set; }
    public bool Italics { get; set; }
    public bool Bold { get; set; }
    public bool HasPreceedingPageBreak { get; set; }

    public bool IsQuoted { get; set; }

    /// <summary>
    /// Uses EffectiveParentId rather than ParentId, so an item counts as root when its effective
    /// parent is the empty Guid, whatever its stored ParentId is.
    /// </summary>
    public bool IsRoot => EffectiveParentId == Guid.Empty;
    /// <summary>
    /// Standard mode, or Formula mode with a quantity; for example Mode Formula with Quantity 5
    /// counts as standard, but with Quantity null it does not.
    /// </summary>
    public bool IsStandard => Mode == CostScheduleItemMode.Standard || IsQuantityCalculated;
    public bool IsQuantityCalculated => Mode == CostScheduleItemMode.Formula && Quantity.HasValue;
    /// <summary>
    /// A summation formula only gathers other items' totals, so it must not add to totals itself.
    /// </summary>
    public bool IsNonContributingFormula => Mode == CostScheduleItemMode.Formula && IsSummationFormula;
    /// <summary>
    /// False for non-contributing summation formulas and for text-only items; all other items may
    /// take allocations.
    /// </summary>
    public bool IsValidToAllocate => !IsNonContributingFormula && Mode != CostScheduleItemMode.TextOnly && Mode != CostScheduleItemMode.TextOnly;

    public decimal? AnticipatedRate { get; set; }

    public decimal? AnticipatedTotal { get; set; }

    public Color? Highlight { get; set; }

    public CostScheduleItemState ItemState { get; set; }
    public CostScheduleItemType ItemType { get; set; }

    public CostScheduleItemMode Mode { get; set; }

    public CostScheduleItemWeighting ItemWeighting { get; set; }
    public ApplyMarginToItemType ApplyMarginToType { get; set; }

    public MarginType MarginType { get; set; }

    public DurationPeriodLength DurationType { get; set; }
    public bool IsEffectivelyExcluded { get; set; }

    /// <summary>
    /// The carbon factor usage for this item and its sub-items by their directly assigned resources.
    /// </summary>
    public IDictionary<Guid, decimal> CombinedCarbonFactorUsage { get; set; }

    /// <summary>
    /// The carbon factor usage for this item by its directly assigned resources. 
    /// </summary>
    public IDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

    /// <summary>
    /// Replaces all calculated state from one result; resourceTypeByResourceId maps each resource
    /// id to its type and is needed to group escalation totals by type.
    /// </summary>
    protected void UpdateModelWithItemResult(CostScheduleItemResultDto resultDto, IDictionary<Guid, ResourceType> resourceTypeByResourceId)
    {
        EstimatedRate = resultDto.EstimatedRate;
        EscalationTotalByResourceId = resultDto.EscalationTotalByResourceId;
        //Evaluate the escalation value for each resource type
        EvaluateEscalationValuePerResourceType(resultDto, resourceTypeByResourceId);
        CostEstimateEscalationTotalByResourceId = resultDto.CostEstimateEscalationTotalByResourceId;

        EstimatedTotal = resultDto.EstimatedTotal;
        AnticipatedRate = resultDto.AnticipatedRate;
        AnticipatedTotal = resultDto.AnticipatedTotal;
        ItemAnticipatedRate = resultDto.ItemAnticipatedRate;
        ItemAnticipatedTotal = resultDto.ItemAnticipatedTotal;
        ItemAnticipatedPercentageDifference = resultDto.ItemAnticipatedPercentageDifference;
        AnticipatedPercentageDifference = resultDto.AnticipatedPercentageDifference;
        EstimatedTotalExcludingResourcesWithSellRates = resultDto.EstimatedTotalExcludingResourcesWithSellRates;
        CostEstimateTotalExcludingResourcesWithSellRates = resultDto.CostEstimateTotalExcludingResourcesWithSellRates;
        CostEstimateEstimatedRate = resultDto.CostEstimateEstimatedRate;
        CostEstimateEstimatedTotal = resultDto.CostEstimateEstimatedTotal;

        IsSummationFormula = resultDto.IsSummationFormula;

        // Null or empty result totals become an empty dictionary, so callers can look up keys
        // after an update without a null check.
        ResourceTypeTotals = resultDto.ResourceTypeTotals.IsNullOrEmpty() ? new Dictionary<ResourceType, decimal?>() : resultDto.ResourceTypeTotals.ToDictionary(k => k.Key, v => v.Value);
        ResourceTypeCostEstimateTotals = resultDto.ResourceTypeCostEstimateTotals.IsNullOrEmpty() ? new Dictionary<ResourceType, decimal?>() : resultDto.ResourceTypeCostEstimateTotals.ToDictionary(k => k.Key, v => v.Value);
        // Null-conditional access passes null quantities when the result carries no usage, and
        // ResourceUsageDataModel receives them as they are.
        ResourceUsage = new ResourceUsageDataModel(resultDto.ResourceUsage?.ResourceQuantities, resultDto.ResourceUsage?.UnitQuantities);
        CombinedResourceUsage = new ResourceUsageDataModel(resultDto.CombinedResourceUsage?.ResourceQuantities, resultDto.CombinedResourceUsage?.UnitQuantities);
        CostEstimateSummary = new CostEstimateSummaryModel(resultDto.CostEstimateSummary);
        FormulaItemNumberReferences = resultDto.FormulaItemNumberReferences.IsNullOrEmpty() ? [] : resultDto.FormulaItemNumberReferences.Select(r => new Range<int>(r.Start, r.End)).ToArray();
        // Each define DTO is wrapped in a ReferencedDefineDataModel; a null or empty result map
        // gives an empty dictionary.
        ReferencedDefines = resultDto.ReferencedDefines.IsNullOrEmpty() ? new Dictionary<string, IReferenceDefine>() : resultDto.ReferencedDefines.ToDictionary(k => k.Key, v => (IReferenceDefine)new ReferencedDefineDataModel(v.Value));
        // Expanded only when a non-blank formula exists and the result's defines are not null; an
        // empty but non-null define map still goes through InjectReferenceValues. The raw DTO
        // values are passed here, not the wrapped models built above.
        ExpandedFormula = Formula.IsNotNullOrWhiteSpace() && resultDto.ReferencedDefines != null ? Formula.InjectReferenceValues(resultDto.ReferencedDefines.ToDictionary(k => k.Key, v => (IReferenceDefine)v.Value)) : null;
        FormulaError = resultDto.FormulaError;

        IsEffectivelyExcluded = resultDto.IsEffectivelyExcluded;
        CarbonFactorUsage = resultDto.CarbonFactorUsage;
        CombinedCarbonFactorUsage = resultDto.CombinedCarbonFactorUsage;
    }

    /// <summary>
    /// Example: resources A and B of type X with escalations 100 and 50, C of type Y with 30, and D
    /// missing from the map with 20 give X = 150, Y = 30, other types null, and D ignored.
    /// </summary>
    private void EvaluateEscalationValuePerResourceType(CostScheduleItemResultDto itemResultDto, IDictionary<Guid, ResourceType> resourceTypeByResourceId)
    {
        // Every non-group type is reset to null first, so a type with no matching resource ends as
        // null rather than zero or a value left from an earlier result.
        foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
        {
            //Setup the dictionary so the resource type has an escalation total entry
            if (!ResourceTypeEscalationTotals.ContainsKey(resourceType))
            {
                ResourceTypeEscalationTotals.Add(resourceType, null);
            }
            if (!ResourceTypeCostEstimateEscalationTotals.ContainsKey(resourceType))
            {
                ResourceTypeCostEstimateEscalationTotals.Add(resourceType, null);
            }
            ResourceTypeEscalationTotals[resourceType] = null;
            ResourceTypeCostEstimateEscalationTotals[resourceType] = null;

            if (itemResultDto.EscalationTotalByResourceId.IsNullOrEmpty())
            {
                //If the item is not assigned to a resource or the item has no escalated total, do not set the total for this resource type
                ResourceTypeEscalationTotals[resourceType] = null;
            }
            else
            {
                //Loop through all the escalation totals and add those whose resource has this resource type
                foreach (var escalationTotal in itemResultDto.EscalationTotalByResourceId)
                {
                    // ContainsKey guards the indexer, which would throw for a resource id missing
                    // from the map; such ids add to no type.
                    if (resourceTypeByResourceId.ContainsKey(escalationTotal.Key) && resourceTypeByResourceId[escalationTotal.Key] == resourceType)
                    {
                        // GetValueOrDefault treats the null start value as zero, so the first
                        // match sets the total and later matches add to it.
                        ResourceTypeEscalationTotals[resourceType] = ResourceTypeEscalationTotals[resourceType].GetValueOrDefault() + escalationTotal.Value;
                    }
                }
            }

            if (itemResultDto.CostEstimateEscalationTotalByResourceId.IsNullOrEmpty())
            {
                //If the item is not assigned to a resource or the item has no escalated total, do not set the total for this resource type
                ResourceTypeCostEstimateEscalationTotals[resourceType] = null;
            }
            else
            {
                //Loop through all the escalation totals and add those whose resource has this resource type
                foreach (var escalationTotal in itemResultDto.CostEstimateEscalationTotalByResourceId)
                {
                    // Same grouping for the cost estimate escalation map, kept in its own
                    // dictionary so the two sets of totals never mix.
                    if (resourceTypeByResourceId.ContainsKey(escalationTotal.Key) && resourceTypeByResourceId[escalationTotal.Key] == resourceType)
                    {
                        ResourceTypeCostEstimateEscalationTotals[resourceType] = ResourceTypeCostEstimateEscalationTotals[resourceType].GetValueOrDefault() + escalationTotal.Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false and leaves the list unchanged when the note is already linked, so a note is
    /// never linked twice; projectId is not consulted.
    /// </summary>
    public bool AddItemNoteLink(Guid projectId, Guid itemNoteId)
    {
        if (_linkedItemNoteIds.Contains(itemNoteId))
        {
            return false;
        }
        _linkedItemNoteIds.Add(itemNoteId);
        return true;
    }

    public bool RemoveItemNoteLink(Guid projectId, Guid itemNoteId)
    {
        // Returns false when the id was not linked.
        return _linkedItemNoteIds.Remove(itemNoteId);
    }

    public bool HasCostEstimateLines()
    {
        // Only standard items qualify; a null summary or null line list counts as having no lines
        // instead of throwing.
        return IsStandard && (CostEstimateSummary?.CostEstimateLineSummaries?.Any() ?? false);
    }
}
