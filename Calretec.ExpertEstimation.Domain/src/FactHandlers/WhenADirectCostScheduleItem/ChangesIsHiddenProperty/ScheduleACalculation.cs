/*
 * Asks the unit of work to schedule a direct cost schedule calculation for the single item whose
 * hidden flag changed. Nothing is collected or deduplicated here, so the unit of work receives one
 * request per fact.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesIsHiddenProperty
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemIsHiddenChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemIsHiddenChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, fact.Item.Id);
		}
	}
}
