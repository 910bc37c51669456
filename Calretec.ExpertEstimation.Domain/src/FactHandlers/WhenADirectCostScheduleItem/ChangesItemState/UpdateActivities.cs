/*
 * Keeps cash flow activities in line with a direct cost schedule item whose state has changed.
 * When ActivityHelper says the item can be an activity, the creation service is asked to create
 * one for it in the fact's project; otherwise the deletion service removes that item's activities.
 * The unit of work goes to the base handler.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Helpers;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
    public class UpdateActivities : EventHandlerBase,
        IHandle<DirectCostScheduleItemItemStateChanged>, IHandleFacts
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) 
            : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(DirectCostScheduleItemItemStateChanged fact)
        {
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
            {
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            }             
            else
            { 
                // The deletion service takes a batch, so the single item is wrapped in a
                // one-element array of the direct item interface.
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new IDirectCostScheduleItem[] { fact.Item });
            }

        }
    }
}
