/*
 * Keeps cash-flow activities in step with an overhead cost schedule item whose item type has
 * changed. Handle asks ActivityHelper whether the item can now be an activity. If it can, Handle
 * calls the creation service; if not, it calls the deletion service. Both services are injected
 * through the constructor and receive the fact's project id and item.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Helpers;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
    /// <summary>
    /// Fact handler for the ItemTypeChanged fact.
    /// </summary>
    public class UpdateActivities
        : EventHandlerBase, IHandle<Facts.CostSchedule.Overhead.OverheadCostScheduleItemItemTypeChanged>
    {
        #region Fields
        /// <summary>
        /// Used only on the branch where the item qualifies as an activity.
        /// </summary>
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        /// <summary>
        /// Used only on the branch where the item no longer qualifies as an activity.
        /// </summary>
        private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="cashFlowCreationDomainService"></param>
        /// <param name="cashFlowDeletionDomainService"></param>
        public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowDeletionDomainService = cashFlowDeletionDomainService;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Handles an ItemTypeChanged event for an item on an overhead cost schedule.
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.CostSchedule.Overhead.OverheadCostScheduleItemItemTypeChanged fact)
        {
            // Exactly one of the two services runs for each fact. Nothing here checks for an
            // activity that already exists, so creation is requested whenever the item qualifies.
            // The deletion service takes a collection, so the single item is wrapped in a
            // one-element array.
            if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
                _cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
            else
                _cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new IOverheadCostScheduleItem[] { fact.Item });
        }
		#endregion
	}
}
