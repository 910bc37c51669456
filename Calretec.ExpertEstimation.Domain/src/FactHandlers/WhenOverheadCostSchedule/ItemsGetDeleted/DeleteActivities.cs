/*
 * When overhead cost schedule items are removed, adds an undo step to the current undoable
 * operation that records the project and the removed items, then deletes the cash-flow activities
 * belonging to those items.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.UndoSteps.Activities;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class DeleteActivities : EventHandlerBase,
        IHandle<OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public DeleteActivities(
            ICashFlowDeletionDomainService cashFlowDeletionDomainService,
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(OverheadCostScheduleItemsRemoved fact)
        {
            // The step is configured with the project id and the removed items, viewed as
            // ICostScheduleItem, before the activities are deleted, so it holds the full item list
            // as the fact delivered it.
            UnitOfWork.UndoableOperation.Include<PatchCostScheduleActivitiesStep>(step =>
            {
                step.ProjectId = fact.ProjectId;
                step.CostScheduleItems = fact.Items.Cast<ICostScheduleItem>().ToArray();
            });
            _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, fact.Items);
        }
    }
}
