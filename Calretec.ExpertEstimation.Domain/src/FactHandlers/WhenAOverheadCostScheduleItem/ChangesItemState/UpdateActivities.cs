/*
 * Overhead counterpart of the state-change handler for direct items: when an overhead cost
 * schedule item changes state, ActivityHelper decides whether it can be an activity. If it can,
 * the creation service is asked to create one in the fact's project; if not, the deletion service
 * removes the activities for that item.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Helpers;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemState
{
    public class UpdateActivities : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemStateChanged>, IHandleFacts
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) 
            : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(OverheadCostScheduleItemItemStateChanged fact)
        {
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
            {
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            }
            else
            {
                // The item is wrapped in a one-element array of the overhead item interface
                // because the deletion service works on a batch of items.
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new IOverheadCostScheduleItem[] { fact.Item });
            }

        }
    }
}
