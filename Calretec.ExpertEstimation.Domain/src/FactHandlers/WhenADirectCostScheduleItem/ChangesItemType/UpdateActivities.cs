/*
 * Responds to a change of a direct cost schedule item's type by deciding again whether it should
 * have a cash flow activity. ActivityHelper makes that call on the changed item; a yes asks the
 * creation service for an activity in the fact's project, a no has the deletion service remove the
 * item's activities. Both services and the unit of work come in through the constructor.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Helpers;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
    public class UpdateActivities : EventHandlerBase,
        IHandle<DirectCostScheduleItemItemTypeChanged>, IHandleFacts
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) 
            : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(DirectCostScheduleItemItemTypeChanged fact)
        {
            // The same test and actions run as for a direct item's state change, so type and state
            // changes are handled alike.
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
            {
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            }
            else
            {
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new IDirectCostScheduleItem[] { fact.Item });
            }
        }
    }
}
