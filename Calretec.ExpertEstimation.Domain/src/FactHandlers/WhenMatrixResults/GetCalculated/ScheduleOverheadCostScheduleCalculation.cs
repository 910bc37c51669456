/*
 * When matrix results are recalculated, finds the overhead cost schedule items whose cost estimate
 * has a line referencing a changed matrix item. It then schedules an OverheadCostSchedule
 * calculation for just those item ids. Only estimate lines are examined; the schedule items' own
 * fields are not matched against the changed results. Nothing is scheduled when no item qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixResults.GetCalculated
{
    public class ScheduleOverheadCostScheduleCalculation: EventHandlerBase,
        IHandle<MatrixResultsCalculated>,
        IHandleFacts
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public ScheduleOverheadCostScheduleCalculation(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService
        )
            : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }
        
        public void Handle(MatrixResultsCalculated fact)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(fact.ProjectId);
            
            // All estimates for the schedule's items are fetched in one call and keyed by estimate
            // id. The ids are collected into a set first, so items that share an estimate request
            // it once.
            var excelCostEstimatsById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet(), false);
            
            // An item is skipped when its estimate is missing from the returned dictionary.
            // Otherwise it qualifies as soon as any line that passes WithoutNullElements matches a
            // changed result.
            var itemIdsWithExcelCostEstimatesThatUseChangedMatrixResults = schedule.ItemsById
                .Values
                .Where(i => excelCostEstimatsById.ContainsKey(i.CostEstimateId) && excelCostEstimatsById[i.CostEstimateId].Lines.WithoutNullElements(l => l.MatrixItemIdentifier).Any(l => ItemUsesRecalcedMatrix(fact.ChangedResultsByMatrixNameAndMatrixItemName, l.MatrixItemIdentifier)))
                .Select(i => i.Id)
                .ToArray();

            if (itemIdsWithExcelCostEstimatesThatUseChangedMatrixResults.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId,
                    ScheduledCalculationType.OverheadCostSchedule,
                    itemIdsWithExcelCostEstimatesThatUseChangedMatrixResults);
            }
        }
        
        /// <summary>
        /// Matches only when the matrix name is a key of the outer dictionary and the item name is
        /// a key of that matrix's inner dictionary. For example, changes for M1 item A match (M1,
        /// A) but not (M1, B).
        /// </summary>
        private bool ItemUsesRecalcedMatrix(Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> changedMatrixResults, MatrixItemIdentifier identifier)
        {
            return changedMatrixResults.ContainsKey(identifier.MatrixName) &&
                   changedMatrixResults[identifier.MatrixName].ContainsKey(identifier.MatrixItemName);
        }
    }
}
