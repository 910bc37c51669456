/*
 * When a direct item's allocation target changes, schedules an overhead cost schedule calculation,
 * not a direct one, for the whole project, since no item ids are passed; the false argument goes
 * through unchanged to ScheduleCalculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDirectAllocationTo
{
	public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemDirectAllocatedToChanged>
	{
		public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemDirectAllocatedToChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, false);
		}
	}
}
