/*
 * Keeps an overhead schedule item's cash-flow activity in line with its new quantity. It creates
 * an activity when the item now qualifies for one and deletes the item's activities when it does
 * not.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class UpdateActivities : EventHandlerBase,
        IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService,
            ICashFlowDeletionDomainService cashFlowDeletionDomainService
        ) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            // The rule for whether an item qualifies lives in ActivityHelper. It is checked again
            // on every quantity change, so an item can gain or lose its activity each time.
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
            {
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            }
            else
            {
                // The deletion service takes a collection, so the single item is wrapped in a
                // one-element array.
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new[] { fact.Item });
            }
        }

        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;
    }
}
