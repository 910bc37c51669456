/*
 * Holds everything one overhead cost schedule calculation reads: variables, resource and matrix
 * results, the overhead items, their results and references, user column values and figures drawn
 * from the direct cost schedule. The constructor stores the dictionaries it is given as they are,
 * so results written through Results reach the caller's dictionary. It also derives two things up
 * front: which items act as a parent of another item, and the per-resource-type and overall totals
 * of the direct cost schedule. Project messages are added to the bag supplied by the caller rather
 * than kept locally.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Helpers;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts;
public class OverheadCostScheduleCalculationContext : IOverheadCostScheduleCalculationContext
{
    /// <summary>
    /// The caller's bag; AddProjectMessage appends to it, so messages are visible outside this
    /// context and may come from several threads.
    /// </summary>
    private readonly ConcurrentBag<ProjectMessage> _projectMessages;

    public OverheadCostScheduleCalculationContext(ProjectScheduledCalculationContext projectScheduledCalculationContext,
        Variables variables, IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources,
        IDictionary<string, Guid> resourceIdsByName,
        IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation,
        IDictionary<Guid, IOverheadCostScheduleItem> itemsById,
        IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById,
        IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> results,
        IDictionary<string, Dictionary<Guid, string>> userColumnValues,
        IDirectCostScheduleCalculationResults directCostScheduleResults,
        IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> itemReferencesById,
        bool calculateUnfinishedItems, Guid projectId, ConcurrentBag<ProjectMessage> projectMessages,
        IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>>? directCostItemData = null)
    {
        ProjectScheduledCalculationContext = projectScheduledCalculationContext;
        Variables = variables;
        CalculatedResourcesById = calculatedResources;
        MatrixItemResultsByMatrixName = matrixItemsByMatrixNameAndLocation;
        ItemsById = itemsById;
        CostEstimateCalculationResultsById = costEstimateCalculationResultsById;

        // An item is marked true when at least one item, itself included, names it as its
        // effective parent. For example, if items B and C both have A as their effective parent, A
        // maps to true and B and C map to false.
        var effectiveParentIds = ItemsById.Values.Select(i => i.EffectiveParentId).ToHashSet();
        // The set is built once, so each lookup costs one hash check instead of a scan of all
        // items.
        IsTopLevelParentByItemId = ItemsById.Values.ToDictionaryWithCapacity(i => i.Id, i => effectiveParentIds.Contains(i.Id));

        Results = results;
        // Starts empty for each context; calculation steps append descriptions of the values they
        // set.
        Actions = [];
        UserColumnValues = userColumnValues;
        CalculateUnfinishedItems = calculateUnfinishedItems;
        ProjectId = projectId;
        ResourceIdsByName = resourceIdsByName;
        _projectMessages = projectMessages;

        // Runs before ItemReferencesById and DirectCostItemData are assigned; it reads only its
        // argument.
        CreateValidDirectCostResourceInformation(directCostScheduleResults);
        ItemReferencesById = itemReferencesById;
        // An absent argument becomes an empty dictionary, so readers never meet null.
        DirectCostItemData = directCostItemData ?? new Dictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>>();
    }

    /// <summary>
    /// Summation lines and lines that are effectively excluded are skipped, so their amounts are
    /// not counted twice or at all. Each remaining line's per-resource-type totals are grouped by
    /// resource type, and a null total counts as 0. For example, labour totals of 100, 50 and null
    /// give a labour entry of 150.
    /// </summary>
    private void CreateValidDirectCostResourceInformation(IDirectCostScheduleCalculationResults directCostScheduleResults)
    {
        var resourceTypeCufs = directCostScheduleResults.ItemsById.Values.Where(r => !r.IsSummation && !r.IsEffectivelyExcluded)
                                                                   .SelectMany(r => r.ResourceTypeCostEstimateTotals)
                                                                   .GroupBy(r => r.Key, r => r.Value.GetValueOrDefault());

        DirectCostScheduleResourceTypeTotals = resourceTypeCufs.ToDictionaryWithCapacity(k => k.Key, v => v.Sum());

        // Wraps the direct cost schedule's resource usage in a one-element array with a factor of
        // 1m.
        DirectCostResourceUsage = new ResourceUsage(new[] { directCostScheduleResults.ResourceUsage }, 1m, false);
        // Taken as given from the direct cost results, not recomputed from the filtered lines
        // above.
        DirectCostScheduleTotal = directCostScheduleResults.Total;
    }

    public ProjectScheduledCalculationContext ProjectScheduledCalculationContext { get; }

    public Variables Variables { get; private set; }

    public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }

    public IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; private set; }

    public IDictionary<string, Guid> ResourceIdsByName { get; set; }

    public IDictionary<Guid, bool> IsTopLevelParentByItemId { get; }

    public IDictionary<Guid, IOverheadCostScheduleItem> ItemsById { get; private set; }

    public IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById { get; }

    /// <summary>
    /// Holds the same dictionary instance the caller passed in.
    /// </summary>
    public IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> Results { get; protected set; }

    public IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> ItemReferencesById { get; }

    public IReadOnlyDictionary<ResourceType, decimal> DirectCostScheduleResourceTypeTotals { get; private set; }

    public ResourceUsage DirectCostResourceUsage { get; private set; }

    public decimal DirectCostScheduleTotal { get; private set; }

    public IList<string> Actions { get; set; }

    public IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; set; }

    public IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>> DirectCostItemData { get; private set; }

    public bool CalculateUnfinishedItems { get; private set; }

    public Guid ProjectId { get; set; }

    /// <summary>
    /// Tags messages raised in this context as coming from the overhead cost schedule.
    /// </summary>
    public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.OverheadCostSchedule;

    public void AddProjectMessage(ProjectMessage message) => _projectMessages.Add(message);
}
