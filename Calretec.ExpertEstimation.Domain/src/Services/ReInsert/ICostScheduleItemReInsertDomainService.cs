/*
 * Declares paired overloads that turn direct and overhead cost schedule items into reinsert models
 * and back. The From overloads also take the matching DirectCostSchedule or OverheadCostSchedule
 * along with the project id.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.DirectCostScheduleAggregate;
    using Entities.OverheadCostScheduleAggregate;
    using ExpertEstimation.ReInsert;
    using System;

    public interface ICostScheduleItemReInsertDomainService
    {
        DirectCostScheduleItemReInsertModel ToReInsertModel(Guid projectId, IDirectCostScheduleItem item);
        OverheadCostScheduleItemReInsertModel ToReInsertModel(Guid projectId, IOverheadCostScheduleItem item);

        /// <summary>
        /// Overloads are chosen by the static types of the schedule and model arguments, so a
        /// direct model can't be passed with an overhead schedule.
        /// </summary>
        IDirectCostScheduleItem FromReInsertModel(Guid projectId, DirectCostSchedule schedule, DirectCostScheduleItemReInsertModel model);
        IOverheadCostScheduleItem FromReInsertModel(Guid projectId, OverheadCostSchedule schedule, OverheadCostScheduleItemReInsertModel model);
    }
}
