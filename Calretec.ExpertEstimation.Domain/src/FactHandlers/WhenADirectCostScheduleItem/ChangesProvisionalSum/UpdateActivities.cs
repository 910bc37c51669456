/*
 * Keeps an item's cash-flow activity in line with its provisional sum. Depending on
 * ActivityHelper, the item either gets an activity created or has its activities deleted.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
	public class UpdateActivities : EventHandlerBase, IHandle<DirectCostScheduleItemProvisionalSumChanged>
	{
		private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
		private readonly ICashFlowDeletionDomainService _cashFlowDeletionDomainService;

		public UpdateActivities(IUnitOfWork unitOfWork, ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowDeletionDomainService cashFlowDeletionDomainService) : base(unitOfWork)
		{
			_cashFlowCreationDomainService = cashFlowCreationDomainService;
			_cashFlowDeletionDomainService = cashFlowDeletionDomainService;
		}

		public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
		{
			// Exactly one of the two services is called per fact; the return stops an eligible
			// item from falling through to deletion.
			if (ActivityHelper.CanCostScheduleItemBeAnActivity(fact.Item))
			{
				_cashFlowCreationDomainService.CreateActivityForScheduleItem(fact.ProjectId, fact.Item);
				return;
			}

			// The deletion service takes a collection, so the single item is wrapped in a
			// one-element array.
			_cashFlowDeletionDomainService.DeleteActivitiesForCostScheduleItems(fact.ProjectId, new[] { fact.Item });
		}
	}
}
