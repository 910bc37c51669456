/*
 * Schedules a direct cost schedule calculation for the project whenever a direct item's
 * anticipated values change, limiting it to that one item's id; the final false argument is passed
 * as is to ScheduleCalculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesAnticipatedValues
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemAnticipatedValuesChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemAnticipatedValuesChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, new[] { fact.Item.Id }, false);
		}
	}
}
