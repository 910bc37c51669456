/*
 * Schedules a resources calculation for the base resource whose unit-per-unit was removed, once
 * for each fact, through a ScheduleCalculation call that takes that one resource id.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.RemovesUnitPerUnit
{
	public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<BaseResourceUnitPerUnitRemoved>
	{
		public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(BaseResourceUnitPerUnitRemoved fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources,
				fact.BaseResource.Id);
		}
	}
}
