/*
 * Keeps the activities tied to an overhead cost schedule item in step with its new formula. For
 * each formula-changed fact, ActivityHelper decides whether the item can be an activity. If it
 * can, the creation service is asked to create an activity for it. Otherwise, the deletion service
 * removes activities for that item, passed in as a one-element array.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class UpdateActivities : EventHandlerBase, IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService)
            : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
        {
            // The check runs on the item carried by the fact, so across facts the same item can
            // move from having an activity to having none, or the other way.
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            else
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(
                    fact.ProjectId,
                    new[] { fact.Item });
        }
    }
}
