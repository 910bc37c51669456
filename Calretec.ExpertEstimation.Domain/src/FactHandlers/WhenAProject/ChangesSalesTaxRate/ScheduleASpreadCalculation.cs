/*
 * Schedules a spread calculation for the project through the unit of work whenever its sales tax
 * rate changes, alongside the client message queued by the sibling handler.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesSalesTaxRate
{
	public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<ProjectSalesTaxRateChangedFact>
	{
		public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(ProjectSalesTaxRateChangedFact fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread, false);
		}
	}
}
