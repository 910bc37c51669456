/*
 * Responds to a change in whether a project's provisional sum values include tax by asking the
 * unit of work to schedule a direct cost schedule calculation for that project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesProvisionalSumValuesInclusiveOfTax
{
	public class ScheduleADirectCostScheduleCalculation : EventHandlerBase, IHandle<ProvisionalSumValuesAreInclusiveOfTaxChangedFact>
	{
		/// <summary>
		/// The unit of work goes to the base class, and Handle reaches it through the UnitOfWork
		/// member.
		/// </summary>
		public ScheduleADirectCostScheduleCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(ProvisionalSumValuesAreInclusiveOfTaxChangedFact fact)
		{
			// Despite the class name, this schedules a calendar results calculation.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
		}
	}
}
