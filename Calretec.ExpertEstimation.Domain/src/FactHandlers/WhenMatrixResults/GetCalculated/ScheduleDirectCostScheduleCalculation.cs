/*
 * When matrix results are recalculated, finds the direct cost schedule items that depend on any
 * changed matrix item and schedules a DirectCostSchedule calculation limited to those item ids. An
 * item qualifies through its own matrix item identifier or through any line of its cost estimate
 * that references a changed result. The two id sets are merged, and nothing is scheduled when the
 * merged set is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixResults.GetCalculated
{
    public class ScheduleDirectCostScheduleCalculation: EventHandlerBase,
        IHandle<MatrixResultsCalculated>,
        IHandleFacts
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public ScheduleDirectCostScheduleCalculation(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService
        )
            : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }
        
        public void Handle(MatrixResultsCalculated fact)
        {
            var schedule = _directCostScheduleRepository.GetForRead(fact.ProjectId);

            // The null check must stay first: && short-circuits, and ItemUsesRecalcedMatrix reads
            // identifier.MatrixName with no guard of its own.
            var itemIdsThatUseChangedMatrixResults = schedule.ItemsById
                .Values
                .Where(i => i.MatrixItemIdentifier != null && ItemUsesRecalcedMatrix(fact.ChangedResultsByMatrixNameAndMatrixItemName, i.MatrixItemIdentifier))
                .Select(csi => csi.Id)
                .ToArray();

            // Estimates are fetched in one call for the estimate id of every schedule item, since
            // any item may qualify through its lines. The ids are collected into a set first, so a
            // shared estimate is requested once.
            var excelCostEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet(), false);

            // Items whose estimate is absent from the returned dictionary are skipped by the
            // ContainsKey check. Lines go through WithoutNullElements on MatrixItemIdentifier
            // before the lookup.
            var itemIdsWithExcelCostEstimatesThatUseChangedMatrixResults = schedule.ItemsById
                .Values.Where(i => excelCostEstimatesById.ContainsKey(i.CostEstimateId) && excelCostEstimatesById[i.CostEstimateId].Lines.WithoutNullElements(l => l.MatrixItemIdentifier).Any(l => ItemUsesRecalcedMatrix(fact.ChangedResultsByMatrixNameAndMatrixItemName, l.MatrixItemIdentifier)))
                .Select(i => i.Id)
                .ToArray();

            // An item found by both routes appears once in the result; for example, ids [3, 5] and
            // [5, 8] give {3, 5, 8}.
            var costScheduleItemIdsToRecalculate = itemIdsThatUseChangedMatrixResults
                .Union(itemIdsWithExcelCostEstimatesThatUseChangedMatrixResults)
                .Distinct()
                .ToHashSet();

            if (costScheduleItemIdsToRecalculate.Any())
            {
                UnitOfWork.ScheduleCalculation(
                    fact.ProjectId,
                    ScheduledCalculationType.DirectCostSchedule,
                    costScheduleItemIdsToRecalculate.ToArray());
            }
        }

        /// <summary>
        /// This is a two-level lookup: the changed results are keyed first by matrix name, then by
        /// matrix item name. With changes under "M1" for item "A", identifier (M1, A) matches,
        /// while (M1, B) and (M2, A) do not.
        /// </summary>
        private bool ItemUsesRecalcedMatrix(
            Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> changedMatrixResults,
            MatrixItemIdentifier identifier)
        {
            return changedMatrixResults.ContainsKey(identifier.MatrixName) &&
                   changedMatrixResults[identifier.MatrixName].ContainsKey(identifier.MatrixItemName);
        }
    }
}
