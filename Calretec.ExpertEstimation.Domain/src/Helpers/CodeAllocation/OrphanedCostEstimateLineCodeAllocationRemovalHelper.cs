/*
 * Removes code allocations that point at cost estimate lines which are no longer allocatable, for
 * four kinds of allocation: direct-cost schedule, overhead schedule, group resource and matrix
 * template. Each public method builds the set of valid line ids once from the relevant estimate,
 * then passes it with each code set to a per-set method. The per-set method asks a per-code method
 * to strip orphaned allocations from each code, and that method returns true only when it removed
 * something. The codes that changed are reported in one CodeAllocation fact per code set through
 * DomainFacts.Raise.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
namespace Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Interfaces;

/// <summary>
/// Stateless; every method acts only on the codes passed in and raises its facts through
/// DomainFacts.
/// </summary>
public static class OrphanedCostEstimateLineCodeAllocationRemovalHelper
{
    /// <summary>
    /// Entry point for direct-cost schedule allocations; it does nothing when there are no code
    /// sets or when the estimate yields no allocatable lines, so in those cases all existing
    /// allocations stay.
    /// </summary>
    public static void RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCodeSets(
        Guid projectId,
        IReadOnlyCollection<ICodeSet> codeSets,
        Guid scheduleItemId,
        ICostEstimate costEstimate)
    {
        if (codeSets.IsNullOrEmpty()) return;

        // Built once and shared by every code set rather than rebuilt per code.
        var validCostEstimateLineIds = GetAllocatableCostEstimateLineIdsForCostEstimate(costEstimate);

        if (validCostEstimateLineIds.IsNullOrEmpty()) return;

        codeSets.ForEach(codeSet =>
        {
            RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCodeSet(projectId, codeSet, scheduleItemId, validCostEstimateLineIds);
        });
    }

    private static void RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCodeSet(Guid projectId, ICodeSet codeSet, Guid scheduleItemId, HashSet<Guid> currentCostEstimateLineIds)
    {
        // The predicate removes allocations as a side effect; ToArray forces it to run exactly
        // once for every code, and the result holds only the codes that changed.
        var codesWithOrphanedEstimateLines = codeSet.Items
            .Where(code => RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCode(code, scheduleItemId, currentCostEstimateLineIds))
            .ToArray();

        if (!codesWithOrphanedEstimateLines.Any()) return;

        // One fact per code set, listing just the changed codes, so a code set with no removals
        // raises nothing.
        DomainFacts.Raise(new Facts.CodeAllocation.DirectScheduleCostEstimateLineAllocationsUpdated(projectId, codesWithOrphanedEstimateLines, codeSet.Id));
    }

    private static bool RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCode(ICode code, Guid scheduleItemId, HashSet<Guid> currentCostEstimateLineIds)
    {
        // Only allocations for this schedule item are candidates; for example, with valid ids {A,
        // C} and allocations A and B for the item, only B is orphaned.
        var orphanedAllocations = code.DirectCostScheduleCostEstimateLines
            .Where(allocation => allocation.ScheduleItemId == scheduleItemId && !currentCostEstimateLineIds.Contains(allocation.EstimateLineId))
            .ToArray();

        if (!orphanedAllocations.Any()) return false;

        // Works on the array snapshot, so removals never touch the collection while it is being
        // enumerated.
        orphanedAllocations.ForEach(orphanedAllocation => code.RemoveDirectCostScheduleEstimateLine(scheduleItemId, orphanedAllocation.EstimateLineId));

        return true;
    }

    /// <summary>
    /// Same flow as the direct variant, applied to overhead allocations.
    /// </summary>
    public static void RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCodeSets(
        Guid projectId,
        IReadOnlyCollection<ICodeSet> codeSets,
        Guid scheduleItemId,
        ICostEstimate costEstimate)
    {
        if (codeSets.IsNullOrEmpty()) return;

        var validCostEstimateLineIds = GetAllocatableCostEstimateLineIdsForCostEstimate(costEstimate);

        if (validCostEstimateLineIds.IsNullOrEmpty()) return;

        codeSets.ForEach(codeSet =>
        {
            RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCodeSet(projectId, codeSet, scheduleItemId, validCostEstimateLineIds);
        });
    }

    private static void RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCodeSet(Guid projectId, ICodeSet codeSet, Guid scheduleItemId, HashSet<Guid> currentCostEstimateLineIds)
    {
        var codesWithOrphanedEstimateLines = codeSet.Items
            .Where(code => RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCode(code, scheduleItemId, currentCostEstimateLineIds))
            .ToArray();

        if (!codesWithOrphanedEstimateLines.Any()) return;

        DomainFacts.Raise(new Facts.CodeAllocation.OverheadScheduleCostEstimateLineAllocationsUpdated(projectId, codesWithOrphanedEstimateLines, codeSet.Id));
    }

    private static bool RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCode(ICode code, Guid scheduleItemId, HashSet<Guid> currentCostEstimateLineIds)
    {
        // Overhead allocations are keyed by schedule item, and a code with no entry for this item
        // is left unchanged.
        if (!code.OverheadCostScheduleCostEstimateLines.TryGetValue(scheduleItemId, out var costEstimateLineIds)) return false;
        
        // Except also drops duplicate ids, so each orphaned id is removed once.
        var orphanedCostEstimateLineIds = costEstimateLineIds.Except(currentCostEstimateLineIds).ToArray();

        if (!orphanedCostEstimateLineIds.Any()) return false;

        orphanedCostEstimateLineIds.ForEach(orphanedCostEstimateLineId => code.RemoveOverheadCostScheduleEstimateLine(scheduleItemId, orphanedCostEstimateLineId));

        return true;
    }

    public static void RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCodeSets(
        Guid projectId,
        IReadOnlyCollection<ICodeSet> codeSets,
        Guid groupResourceId,
        ICostEstimate costEstimate)
    {
        if (codeSets.IsNullOrEmpty()) return;

        var validCostEstimateLineIds = GetAllocatableCostEstimateLineIdsForCostEstimate(costEstimate);

        if (validCostEstimateLineIds.IsNullOrEmpty()) return;

        codeSets.ForEach(codeSet =>
        {
            RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCodeSet(projectId, codeSet, groupResourceId, validCostEstimateLineIds);
        });
    }

    private static void RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCodeSet(Guid projectId, ICodeSet codeSet, Guid groupResourceId, HashSet<Guid> currentCostEstimateLineIds)
    {
        var codesWithOrphanedEstimateLines = codeSet.Items
            .Where(code => RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCode(code, groupResourceId, currentCostEstimateLineIds))
            .ToArray();

        if (codesWithOrphanedEstimateLines.IsNullOrEmpty()) return;

        DomainFacts.Raise(new Facts.CodeAllocation.GroupResourceCostEstimateLineAllocationsUpdated(projectId, codesWithOrphanedEstimateLines, codeSet.Id));
    }

    private static bool RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCode(ICode code, Guid groupResourceId, HashSet<Guid> currentCostEstimateLineIds)
    {
        // Group resource allocations are keyed by group resource id and looked up the same way as
        // in the overhead case.
        if (!code.GroupResourceCostEstimateLines.TryGetValue(groupResourceId, out var costEstimateLineIds)) return false;

        var orphanedCostEstimateLineIds = costEstimateLineIds.Except(currentCostEstimateLineIds).ToArray();

        if (!orphanedCostEstimateLineIds.Any()) return false;

        orphanedCostEstimateLineIds.ForEach(orphanedCostEstimateLineId => code.RemoveGroupResourceCostEstimateLine(groupResourceId, orphanedCostEstimateLineId));

        return true;
    }

    /// <summary>
    /// A line counts as allocatable when it has a non-empty resource id or a matrix item
    /// identifier; a null estimate gives an empty set, which stops the three early-returning entry
    /// points.
    /// </summary>
    private static HashSet<Guid> GetAllocatableCostEstimateLineIdsForCostEstimate(ICostEstimate costEstimate)
        => costEstimate?.Lines
               .Where(line => line.ResourceId.IsNotNullOrEmpty() || line.MatrixItemIdentifier.IsNotNull())
               .Select(i => i.Id).ToHashSet()
           ?? new HashSet<Guid>();
    
    /// <summary>
    /// Unlike the other entry points, this one has no check for an empty valid set.
    /// </summary>
    public static void RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCodeSets(
        Guid projectId,
        IReadOnlyCollection<ICodeSet> codeSets,
        Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate matrixTemplate)
    {
        if (codeSets.IsNullOrEmpty()) return;

        // When the template's estimate is null or has no allocatable lines, the set is empty and
        // every allocation matched to this template counts as orphaned.
        var validCostEstimateLineIds = GetAllocatableCostEstimateLineIdsForCostEstimate(matrixTemplate.CostEstimate);

        codeSets.ForEach(codeSet =>
        {
            RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCodeSet(projectId, codeSet, matrixTemplate, validCostEstimateLineIds);
        });
    }

    private static void RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCodeSet(Guid projectId, ICodeSet codeSet, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate matrixTemplate, HashSet<Guid> currentCostEstimateLineIds)
    {
        var codesWithOrphanedEstimateLines = codeSet.Items
            .Where(code => RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCode(code, matrixTemplate, currentCostEstimateLineIds))
            .ToArray();

        if (codesWithOrphanedEstimateLines.IsNullOrEmpty()) return;

        DomainFacts.Raise(new Facts.CodeAllocation.MatrixTemplateCostEstimateLineAllocationsUpdated(projectId, codesWithOrphanedEstimateLines, codeSet.Id));
    }

    private static bool RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCode(ICode code, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate matrixTemplate, HashSet<Guid> currentCostEstimateLineIds)
    {
        // Allocations must match both the matrix id and the template id, so other templates of the
        // same matrix are untouched; their line ids are then set against the valid set.
        var orphanedCostEstimateLineIds = code.MatrixTemplateCostEstimateLines
            .Where(allocation => allocation.MatrixId == matrixTemplate.MatrixId && allocation.MatrixTemplateId == matrixTemplate.Id)
            .Select(allocation => allocation.EstimateLineId)
            .Except(currentCostEstimateLineIds)
            .ToArray();

        if (!orphanedCostEstimateLineIds.Any()) return false;

        // Removal is keyed by matrix id, template id and line id together.
        orphanedCostEstimateLineIds.ForEach(orphanedCostEstimateLineId => 
            code.RemoveMatrixTemplateCostScheduleEstimateLine(matrixTemplate.MatrixId, matrixTemplate.Id, orphanedCostEstimateLineId));

        return true;
    }
}
