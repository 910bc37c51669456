/*
 * Reacts to a GlobalDefinesUpdated fact by scheduling eight recalculations for the project. They
 * run from resource templates, take-offs and the direct and overhead cost schedules, through
 * resources, matrix items and escalation, to metrics, each with false as the third argument.
 */
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsUpdated
{
    public class ScheduleCalculations
        : EventHandlerBase, IHandle<GlobalDefinesUpdated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(GlobalDefinesUpdated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ResourceTemplates, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.TakeOffs, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, false);
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Escalation, false);
            // Unlike the estimated-costs handler, this one schedules Metrics without first
            // checking whether the project has any metrics.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics, false);
        }
    }
}
