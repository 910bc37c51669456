/*
 * After a project's user columns change, schedules recalculation of only the summation lines in
 * the direct cost and overhead cost schedules. It reads the current calculation results of both
 * schedules and picks the ids of items flagged as summation. Those ids go to the unit of work as a
 * targeted calculation for each schedule type. A schedule with no summation items gets no request.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.UserColumnsChange
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<ProjectUserColumnsChanged>
    {
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        public ScheduleACalculation(IUnitOfWork unitOfWork,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
            : base(unitOfWork)
        {
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }

        public void Handle(ProjectUserColumnsChanged fact)
        {
            ScheduleRecalculationOfSummationLines(fact.ProjectId);
        }

        private void ScheduleRecalculationOfSummationLines(Guid projectId)
        {
            // Results are read rather than loaded for writing, because only ids are collected.
            // ToArray fixes the list, so the Any check and the scheduling call see the same ids.
            var directCostCalculationIds = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values
                .Where(i => i.IsSummation).Select(i => i.Id).ToArray();

            var overheadCostCalculationIds = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values
                .Where(i => i.IsSummation)
                .Select(i => i.Id).ToArray();

            // The guard skips empty lists. For example, a project with three direct cost summation
            // lines and none in overhead queues a single DirectCostSchedule calculation for those
            // three ids and nothing for overhead.
            if (directCostCalculationIds.Any())
            {
                UnitOfWork.ScheduleCalculation(projectId,
                    ScheduledCalculationType.DirectCostSchedule, directCostCalculationIds);
            }

            if (overheadCostCalculationIds.Any())
            {
                UnitOfWork.ScheduleCalculation(projectId,
                    ScheduledCalculationType.OverheadCostSchedule, overheadCostCalculationIds);
            }
        }
    }
}
