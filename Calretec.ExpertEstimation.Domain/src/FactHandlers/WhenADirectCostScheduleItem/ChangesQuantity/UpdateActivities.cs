/*
 * Keeps an item's cash-flow activity in line with its new quantity. If ActivityHelper allows the
 * item to be an activity, one is created; otherwise the item's activities are deleted.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
	public class UpdateActivities : EventHandlerBase, IHandle<DirectCostScheduleItemQuantityChanged>
	{
		private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
		private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

		public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) : base(unitOfWork)
		{
			_cashFlowCreationDomainService = cashFlowCreationDomainService;
			_cashFlowDeletionDomainService = cashFlowDeletionDomainService;
		}

		public void Handle(DirectCostScheduleItemQuantityChanged fact)
		{
			// The early return after creation means exactly one of the two services runs per fact.
			if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
			{
				_cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
				return;
			}

			// The item is wrapped in a one-element array because the deletion service takes a
			// collection of items.
			_cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new[] { fact.Item });
		}
	}
}
