/*
 * When direct cost schedule items are removed, this handler records an undo step for their
 * activities and then has the cash flow deletion service delete those activities. The undo step
 * gets the same project id and items that are passed to the deletion.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.UndoSteps.Activities;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class DeleteActivities : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public DeleteActivities(ICashFlowDeletionDomainService cashFlowDeletionDomainService, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // The step is configured through the callback before the deletion call runs. Its items
            // are copied into an array typed as ICostScheduleItem; Cast throws if an item does not
            // implement that interface.
            UnitOfWork.UndoableOperation.Include<PatchCostScheduleActivitiesStep>(step =>
            {
                step.ProjectId = fact.ProjectId;
                step.CostScheduleItems = fact.Items.Cast<ICostScheduleItem>().ToArray();
            });

            _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, fact.Items);
        }
    }
}
