/*
 * Reports overhead cost schedule lines whose cost estimates use any of the matrix items named in
 * the check. Check turns the checked item names into identifiers within the check's matrix and
 * gathers the estimate ids used by the project's overhead schedule items. It fetches those
 * estimates in one call. It then adds one result per schedule item whose estimate has a line
 * carrying one of the identifiers, together with the identifiers actually found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixItems.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByOverheadCostScheduleItems
        : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public EnsureTheyArentBeingUsedByOverheadCostScheduleItems(IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);
            // For example, matrix M with items Pump and Valve gives identifiers (M, Pump) and (M,
            // Valve); lines are later compared against these using the identifier type's equality.
            MatrixItemIdentifier[] matrixItemIdentifiersToCheck = check.MatrixItems.Select(r => new MatrixItemIdentifier(check.MatrixName, r.MatrixItemName)).ToArray();
            // The set collapses duplicates when several schedule items share an estimate, so each
            // estimate id is requested only once.
            HashSet<Guid> estimateIds = overheadCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            IDictionary<Guid, IUpdatableCostEstimate> estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId, estimateIds);
            foreach (IOverheadCostScheduleItem item in overheadCostSchedule.ItemsById.Values
                .Where(i => estimatesById.ContainsKey(i.CostEstimateId) && estimatesById[i.CostEstimateId].Lines
                    .Any(l => l.MatrixItemIdentifier != null && matrixItemIdentifiersToCheck.Contains(l.MatrixItemIdentifier))))
            {
                check.CheckResults.Add($"Overhead Cost Schedule: Line {item.LineNumber}");
                // Only identifiers found both on the estimate's lines and in the checked set are
                // merged in by UnionWith, while the line description is added once for every
                // matching schedule item.
                check.MatrixItemsBeingReferenced.UnionWith(estimatesById[item.CostEstimateId].Lines.WithoutNullElements(l => l.MatrixItemIdentifier)
                    .Select(l => l.MatrixItemIdentifier).Intersect(matrixItemIdentifiersToCheck));
            }
        }
    }
}
