/*
 * Keeps the cash-flow activity for a direct cost schedule item in step with its formula. On each
 * formula change, ActivityHelper decides whether the item can be an activity. If it can, the
 * creation service is asked to create one for the project; if not, the deletion service removes
 * that item's activities.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class UpdateActivities :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemFormulaChanged>
    {
        /// <summary>
        /// Both services are injected and stored once, and they are only used from Handle.
        /// </summary>
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

        public UpdateActivities(
            IUnitOfWork unitOfWork,
            ICashFlowCreationDomainService cashFlowCreationDomainService,
            ICashFlowDeletionDomainService cashFlowDeletionDomainService)
            : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            // The item is checked after its formula changed, so the same item can move either way
            // between having an activity and not having one on successive facts.
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
            {
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(
                    fact.ProjectId,
                    fact.Item);
            }
            else
            {
                // The deletion service takes a collection, so the single item is wrapped in a
                // one-element array.
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(
                    fact.ProjectId,
                    new[] { fact.Item });
            }
        }
    }
}
