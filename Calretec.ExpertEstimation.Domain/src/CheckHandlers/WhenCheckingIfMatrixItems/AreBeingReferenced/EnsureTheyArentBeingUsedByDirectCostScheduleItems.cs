/*
 * Reports which of the requested matrix items the project's direct cost schedule uses, either on a
 * schedule item itself or on a line of the cost estimate that item points to. Check loads the
 * schedule and fetches the estimates it refers to in one call. For each matching schedule item it
 * appends a result line and records the matched identifiers on the check.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixItems.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByDirectCostScheduleItems : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public EnsureTheyArentBeingUsedByDirectCostScheduleItems(IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);

            // Every requested item is taken to belong to check.MatrixName. For example, matrix
            // "Walls" with items "Brick" and "Block" gives (Walls, Brick) and (Walls, Block), and
            // Contains below matches against these new instances through MatrixItemIdentifier
            // equality.
            var matrixItemIdentifiersToCheck = check.MatrixItems.Select(r => new MatrixItemIdentifier(check.MatrixName, r.MatrixItemName)).ToArray();

            // The set drops repeated estimate ids so that each estimate is requested once.
            var directCostEstimateIdsInSchedule = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId, directCostEstimateIdsInSchedule);

            // An item matches if its own identifier is requested, or if its estimate was returned
            // and has a line with a requested identifier. Items whose estimate is absent from
            // estimatesById are judged only by their own identifier.
            foreach (var item in directCostSchedule.ItemsById.Values.Where(i => (i.MatrixItemIdentifier != null &&
                matrixItemIdentifiersToCheck.Contains(i.MatrixItemIdentifier)) || (estimatesById.ContainsKey(i.CostEstimateId) &&
                    estimatesById[i.CostEstimateId].Lines.Any(l => l.MatrixItemIdentifier != null && matrixItemIdentifiersToCheck.Contains(l.MatrixItemIdentifier)))))
            {
                check.CheckResults.Add($"Direct Cost Schedule: Line {item.LineNumber}");

                // Only the requested identifiers found on the estimate's lines are added, not
                // every identifier that estimate uses.
                if (estimatesById.ContainsKey(item.CostEstimateId))
                check.MatrixItemsBeingReferenced.UnionWith(
                    estimatesById[item.CostEstimateId].Lines.WithoutNullElements(l => l.MatrixItemIdentifier).Select(l => l.MatrixItemIdentifier).Intersect(matrixItemIdentifiersToCheck)); 
                
                // The line's own identifier is added only when it is one of the checked items.
                if (item.MatrixItemIdentifier != null && matrixItemIdentifiersToCheck.Contains(item.MatrixItemIdentifier) && !check.MatrixItemsBeingReferenced.Contains(item.MatrixItemIdentifier))
                {
                    check.MatrixItemsBeingReferenced.Add(item.MatrixItemIdentifier);
                }
            }
        }
    }
}
