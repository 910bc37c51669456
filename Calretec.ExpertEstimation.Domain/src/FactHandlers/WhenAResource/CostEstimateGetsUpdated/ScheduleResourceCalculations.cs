/*
 * Schedules a resources calculation for only the group resource named in each cost-estimate fact.
 * Nothing is batched, so several facts in a row schedule several separate calls, each with its own
 * one-element id array.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.CostEstimateGetsUpdated
{
	public class ScheduleResourceCalculations : EventHandlerBase, IHandle<GroupResourceCostEstimateUpdated>
	{
		public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(GroupResourceCostEstimateUpdated fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.GroupResource.Id }, false);
		}
	}
}
